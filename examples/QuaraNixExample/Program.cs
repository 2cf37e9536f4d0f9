/*
 * Prints what the library's helpers return: program names and ids, a web site path, the updater's
 * path, MD5 hashes and two machine hashes. It then exercises the update flow. Publish copies the
 * given updater exe into two folders under the served root, each beside a small .dat index. An old
 * updater is planted in a temp install folder, and that folder is stored as the program's
 * InstallPath value. The updater check then runs and its CheckComplete event is awaited. The
 * installed updater's MD5 is printed before and after the check, and UpdateUpdater runs before the
 * updater folder is listed.
 */
using System;
using System.IO;
using QuaraNix;
using QuaraNix.Populous;

// The QuaraNix library's example: run it against the update-server stand-in (http_proxy pointing at it)
// and this machine's registry, as the README says. Arguments: the folder the server serves, and the
// updater exe to publish there.
class Program
{
    static void Main(string[] args)
    {
        // Both arguments are required; a missing one throws IndexOutOfRangeException before
        // anything is printed.
        String served = args[0];
        String updaterExe = args[1];
        Programs program = Programs.PopulousHDRScanner;
        String name = Converter.GetProgramNameFromEnum(program);

        Console.WriteLine("Program name of " + program + ": " + name);
        Console.WriteLine("Program of \"" + name + "\": " + Converter.GetProgramFromString(name));
        Console.WriteLine("Program name of id 14: " + Converter.GetProgramNameFromInteger(14));
        Console.WriteLine("Web site: " + Websites.GetWebsitePathFromEnum(Website.melravoTalbetec));
        Console.WriteLine("Updater path: " + MELRAVOProgramPaths.GetProgramPath(Programs.MELRAVOUpdater));
        Console.WriteLine("MD5 of \"Populous\": " + Functions.CalculateMD5Hash("Populous"));
        // The char[] overload is given file paths here, and the before and after lines below
        // compare its result for the same path.
        Console.WriteLine("MD5 of " + updaterExe + ": " + Functions.CalculateMD5Hash(updaterExe.ToCharArray()));
        // Two cSystemInfo classes, one in the library's namespace and one in Computer_Hash, are
        // printed side by side.
        Console.WriteLine("Machine hash (QuaraNix): " + new QuaraNix.Computer_Hash.cSystemInfo().GetHASH());
        Console.WriteLine("Machine hash (Computer_Hash): " + new Computer_Hash.cSystemInfo().GetHASH());

        cPopulousRegistryManager pop = new cPopulousRegistryManager();
        pop.SetInstallPath(Path.Combine(Path.GetTempPath(), "Populous"));
        Console.WriteLine("Populous install path: " + pop.GetInstallPath() + ", language: " + pop.GetLanguage());

        MELRAVOProgramPaths.SetUpdaterVersion(program, "1.2");
        Console.WriteLine("Updater version of " + name + ": " + MELRAVOProgramPaths.GetUpdaterVersion(program));

        // Publish the updater: its .dat lists the exe's MD5 for the program, and the updater's own files
        String md5 = Functions.CalculateMD5Hash(updaterExe.ToCharArray());
        Publish(Path.Combine(served, "Programs", name), updaterExe, 1, md5);
        // The updater's own folder gets build 2, and its index lists the exe's file name where the
        // program's folder lists its MD5.
        Publish(Path.Combine(served, "Programs", "MELRAVO Updater"), updaterExe, 2, "MELRAVO Updater.exe");

        // The program's install folder holds an old updater, so the check fetches the served one
        String install = Path.Combine(Path.GetTempPath(), "QuaraNixExample", name);
        Directory.CreateDirectory(install);
        // Plain text in place of the exe gives the installed copy an MD5 unlike the served one, so
        // the check has something to replace.
        File.WriteAllText(Path.Combine(install, "MELRAVO Updater.exe"), "an old updater");
        new REGISTRYMANAGER(name).SetKeyValue("InstallPath", install);
        Console.WriteLine("Installed updater MD5 before the check: " + Functions.CalculateMD5Hash(Path.Combine(install, "MELRAVO Updater.exe").ToCharArray()));

        CheckForUpdaterUpdateThread check = new CheckForUpdaterUpdateThread(program);
        System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false);
        // Subscribed before Work is called, so a completion raised while Work runs is not missed.
        check.CheckComplete += delegate { done.Set(); };
        check.Work();
        // The wait's result is ignored: after 60 seconds the after-check MD5 is printed even if
        // the check never finished.
        done.WaitOne(60000);
        Console.WriteLine("Installed updater MD5 after the check:  " + Functions.CalculateMD5Hash(Path.Combine(install, "MELRAVO Updater.exe").ToCharArray()));

        MELRAVOProgramPaths.UpdateUpdater();
        String updaterFolder = MELRAVOProgramPaths.GetProgramPath(Programs.MELRAVOUpdater);
        foreach (String file in Directory.GetFiles(updaterFolder))
        {
            Console.WriteLine("Updater folder holds " + Path.GetFileName(file) + " (" + new FileInfo(file).Length + " bytes)");
        }
    }

    /// <summary>
    /// Writes the index as a fixed magic number, the build, an entry count of 1 and the single
    /// entry.
    /// </summary>
    static void Publish(String folder, String updaterExe, UInt32 build, String entry)
    {
        Directory.CreateDirectory(folder);
        File.Copy(updaterExe, Path.Combine(folder, "MELRAVO Updater.exe"), true);
        using (BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(folder, "MELRAVO Updater.dat"))))
        {
            bw.Write((UInt32)0x4D454C52);
            bw.Write(build);
            bw.Write((UInt32)1);
            // BinaryWriter writes the string as a 7-bit-encoded length prefix followed by its
            // UTF-8 bytes.
            bw.Write(entry);
        }
    }
}
