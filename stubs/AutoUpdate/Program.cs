/*
 * Stand-in for TELVONIA.AutoUpdate.exe, the updater that Program.checkUpdateLoad starts when the
 * update service lists a newer version. It updates nothing: it records that it ran, with its
 * arguments and working folder, in TELVONIA.AutoUpdate.log beside itself and on the console.
 */
using System;
using System.IO;

namespace TELVONIA.AutoUpdate
{
    static class Program
    {
        static void Main(string[] args)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} TELVONIA.AutoUpdate started (stand-in, nothing updated); args: [{1}]; working folder: {2}",
                DateTime.Now, string.Join(" ", args), Environment.CurrentDirectory);
            Console.WriteLine(line);
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TELVONIA.AutoUpdate.log"), line + Environment.NewLine);
        }
    }
}
