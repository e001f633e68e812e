// Stand-in for LogViewer.exe, the separate program that shows the conversion log: it prints the
// log that the main window writes in the folder it is given, then exits.
using System;
using System.IO;
using Strings;

namespace LogViewer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string path = string.Join(" ", args) + StringPool.ReadPooledString(831);
            if (!File.Exists(path))
            {
                Console.Error.WriteLine("No log at " + path);
                return 1;
            }
            Console.Write(File.ReadAllText(path));
            return 0;
        }
    }
}
