/*
 * Runs the library's update routines against a local HTTP server started for each test instance.
 * The constructor launches a Python script that serves a fresh temporary folder and prints its
 * port, then sets the process-wide default proxy to that port, so that web requests go to the
 * local server. Publish lays out a program's folder, with its executable and a binary .dat
 * listing, under the served Programs path. Dispose restores the previous proxy and kills the
 * server process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using QuaraNix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The library's updater calls against the update-server stand-in, started here on a free loopback
    /// port and reached as the library's web address through a proxy setting.
    /// </summary>
    public class UpdateServerTests : IDisposable
    {
        private readonly Process server;
        /// <summary>
        /// A GUID in the name gives each test instance its own served folder.
        /// </summary>
        private readonly String served = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "served" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// This is captured when the field is initialized, before the constructor replaces the
        /// default proxy.
        /// </summary>
        private readonly IWebProxy oldProxy = WebRequest.DefaultWebProxy;

        public UpdateServerTests()
        {
            String script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/update-server/update_server.py");
            // Port 0 lets the script take a free port; it reports the port as the first line of
            // its output.
            ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + script + "\" 0 \"" + served + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            server = Process.Start(psi);
            // ReadLine blocks until the port line arrives, so no request is sent before the server
            // is listening.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.StandardOutput.ReadLine().Trim() + "/");
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = oldProxy;
            server.Kill();
        }

        private String Publish(String program, UInt32 build, String[] entries, String exeText)
        {
            String folder = Directory.CreateDirectory(Path.Combine(served, "Programs", program)).FullName;
            File.WriteAllText(Path.Combine(folder, "MELRAVO Updater.exe"), exeText);
            using (BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(folder, "MELRAVO Updater.dat"))))
            {
                // The .dat holds a uint 0, the build number, the entry count, then each entry as a
                // length-prefixed BinaryWriter string.
                bw.Write((UInt32)0);
                bw.Write(build);
                bw.Write((UInt32)entries.Length);
                foreach (String e in entries)
                {
                    bw.Write(e);
                }
            }
            return Path.Combine(folder, "MELRAVO Updater.exe");
        }

        [Fact]
        public void CheckForUpdaterUpdatesFetchesTheUpdaterOnlyWhenItsHashDiffers()
        {
            String name = Converter.GetProgramNameFromEnum(Programs.PopulousPlayers);
            String install = Directory.CreateDirectory(Path.Combine(served, "install")).FullName;
            String installed = Path.Combine(install, "MELRAVO Updater.exe");
            new REGISTRYMANAGER(name).SetKeyValue("InstallPath", install);
            String published = Publish(name, 3, new String[0], "new updater");
            // This call rewrites the .dat, listing the value CalculateMD5Hash returns for the
            // published path's characters as the only entry.
            Publish(name, 3, new[] { Functions.CalculateMD5Hash(published.ToCharArray()) }, "new updater");

            File.WriteAllText(installed, "old updater");
            MELRAVOProgramPaths.CheckForUpdaterUpdates(Programs.PopulousPlayers);
            Assert.Equal("new updater", File.ReadAllText(installed));
            // The update replaced the installed file in place and left no other file in the
            // install folder.
            Assert.Single(Directory.GetFiles(install));

            // After the served executable changes, a second check must leave the installed copy as
            // it was.
            File.WriteAllText(published, "an exe the listed hash does not name");
            MELRAVOProgramPaths.CheckForUpdaterUpdates(Programs.PopulousPlayers);
            Assert.Equal("new updater", File.ReadAllText(installed));
        }

        [Fact]
        public void UpdateUpdaterDownloadsEveryListedFileIntoTheUpdaterFolder()
        {
            String target = MELRAVOProgramPaths.GetProgramPath(Programs.MELRAVOUpdater);
            if (Directory.Exists(target))
            {
                Directory.Delete(target, true);
            }
            // nothing published yet: the failed download installs nothing
            MELRAVOProgramPaths.UpdateUpdater();
            Assert.False(File.Exists(Path.Combine(target, "MELRAVO Updater.exe")));

            // Build 9 lists two files, so the download has to fetch each entry named in the .dat.
            String folder = Path.GetDirectoryName(Publish("MELRAVO Updater", 9, new[] { "MELRAVO Updater.exe", "readme.txt" }, "updater build 9"));
            File.WriteAllText(Path.Combine(folder, "readme.txt"), "read me");

            MELRAVOProgramPaths.UpdateUpdater();

            Assert.Equal("updater build 9", File.ReadAllText(Path.Combine(target, "MELRAVO Updater.exe")));
            Assert.Equal("read me", File.ReadAllText(Path.Combine(target, "readme.txt")));
            // The listing file itself is not downloaded, and the build number ends up in the
            // registry as the Version value.
            Assert.False(File.Exists(Path.Combine(target, "MELRAVO Updater.dat")));
            Assert.Equal("9", new REGISTRYMANAGER("MELRAVO Updater").GetKeyValue("Version", "-1"));
        }
    }
}
