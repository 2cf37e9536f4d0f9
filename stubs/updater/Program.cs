// Stand-in for the "MELRAVO Updater" program, which MELRAVOProgramPaths.CheckUpdate and OpenUpdater start
// with a program id. The real updater is another MELRAVO program, not part of this project: this one only
// says which program asked for an update (also into the file MELRAVO_UPDATER_LOG names, for tests), and exits.
using System;
using QuaraNix;

namespace MELRAVO_Updater
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("MELRAVO Updater: no program id given");
                return 1;
            }
            String line = "MELRAVO Updater: update check asked for " + Converter.GetProgramNameFromInteger(Convert.ToInt32(args[0]));
            Console.WriteLine(line);
            if (Environment.GetEnvironmentVariable("MELRAVO_UPDATER_LOG") != null)
            {
                System.IO.File.AppendAllText(Environment.GetEnvironmentVariable("MELRAVO_UPDATER_LOG"), line + "\n");
            }
            return 0;
        }
    }
}
