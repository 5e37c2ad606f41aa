// Stand-in for FENLEVIA-Cylevex.Win, the program that the updater starts: says that it started, and in which folder.
class Program
{
    static void Main()
    {
        System.Console.WriteLine("FENLEVIA-Cylevex.Win stand-in started in " + System.Environment.CurrentDirectory);
    }
}
