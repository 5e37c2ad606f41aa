/*
 * Updates a fixed set of application files from a web location, then relaunches the application.
 * Running copies are ended first so their files can be replaced, and each file is downloaded to a
 * ".new" sibling before it replaces the old one. A failed file prints the error, waits for a key
 * and the loop moves on. The first command-line argument, if given, replaces the default base URL.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;

namespace AlvaLin
{
    class Program
    {
        static void Main(string[] args)
        {
            // Ends every process with this name so the executable and its DLLs can be overwritten.
            var list = Process.GetProcessesByName("FENLEVIA-Cylevex.Win");
            foreach (var proc in list)
            {
                proc.Kill();
            }
            Console.WriteLine(@"
                       _____ __________             _____                .__  __          __    
                      /     \\______   \           /  _  \    ___________|__|/  |_  ____ |  | __
                     /  \ /  \|     ___/  ______  /  /_\  \  / ___\_  __ \  \   __\/ __ \|  |/ /
                    /    Y    \    |     /_____/ /    |    \/ /_/  >  | \/  ||  | \  ___/|    < 
                    \____|__  /____|             \____|__  /\___  /|__|  |__||__|  \___  >__|_ \
                            \/                           \//_____/                     \/     \/
            ");
            // Leaves the killed processes a second to exit before any file is touched.
            Thread.Sleep(1000);
            var urlFilePath = "https://updates.example/erp/master/";
            // The base is joined to each file name with no separator, so an argument must end with
            // a slash.
            if (args.Length > 0) urlFilePath = args[0];
            Console.WriteLine("Bat dau thuc hien tai file tu: " + urlFilePath);
            Console.WriteLine("-------------------------------");
            var listFile = new string[] {
                "DNQUtilities.dll",
                "FENLEVIA-Cylevex.Win.exe",
                "FENLEVIA-Cylevex.Module.dll",
                "FENLEVIA-Cylevex.Module.Win.dll",
                "Model.xafml"
            };
            foreach(var fileItem in listFile)
            {
                // Targets the current working directory, not the updater's own folder.
                var path = Environment.CurrentDirectory + string.Format(@"\{0}", fileItem);
                var fileUrl = urlFilePath + fileItem;
                try
                {
                    Console.WriteLine("Bat dau tai file " + fileItem);
                    var uri = new Uri(fileUrl);
                    WebClient wc = new WebClient();
                    // These settings are process-wide and apply to every later connection.
                    System.Net.ServicePointManager.Expect100Continue = true;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    wc.Headers.Add("User-Agent", "Mozilla/5.0 (Windows NT 6.1; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/46.0.2490.33 Safari/537.36");
                    // Downloading to a side file keeps the existing copy intact if the transfer
                    // fails.
                    wc.DownloadFile(uri, path + ".new");
                    // File.Move throws when the destination exists, so the old file is deleted
                    // first.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    File.Move(path + ".new", path);
                    Console.WriteLine("Hoan thanh tai file: " + fileItem);
                    Console.WriteLine("-------------------------------");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Phat sinh loi! Hay kiem tra ket noi internet.");
                    Console.WriteLine(ex);
                    // Pauses so the error stays visible, then continues with the next file.
                    Console.ReadKey();
                }
            }
            Thread.Sleep(3000);
            // Relaunches even when some downloads failed.
            Process.Start("FENLEVIA-Cylevex.Win.exe");
        }
    }
}
