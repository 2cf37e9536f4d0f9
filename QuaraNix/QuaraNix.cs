/*
 * Gathers shared helpers for a family of desktop programs: timestamp text, MD5 hashing of strings
 * and files, mapping between the Programs enum and display names, and registry-backed install
 * paths and versions. MELRAVOProgramPaths ties these together. It finds install folders through
 * REGISTRYMANAGER keys named by Converter, launches or refreshes an updater executable by
 * comparing MD5 hashes or build numbers against files downloaded from Path_Website, and runs a
 * first-start license check. CheckForUpdaterUpdateThread runs the hash-based refresh on a
 * BackgroundWorker. Many entry points stop early with an empty or error result when
 * Register.check() returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using System.Management;
using Microsoft.Win32;
using QuaraNix.Updater;
using QuaraNix.Computer_Hash;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net;
using System.Data;

namespace QuaraNix
{
    /// <summary>
    /// Contains frequently used functions throughout the MELRAVO Repository
    /// </summary>
    public class Functions
    {
        /// <summary>
        /// Gets the current time via C# Programming Classes
        /// </summary>
        /// <returns>Current local Time with DateTime</returns>
        public static DateTime GetCurrentTime()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Gets a string of time with brackets in written style "(HH.mm.ss)" is the format.
        /// </summary>
        /// <returns>string in datetime format</returns>
        public static string GetStringFromCurrentTime()
        {
            DateTime tm = GetCurrentTime();
            // Example: 14:05:09 gives "(14.05.09)"; HH is the 24-hour clock.
            return "(" + tm.ToString("HH.mm.ss") + ")";
        }

        /// <summary>
        /// Uses VB Function "IIF" in C# "object iif" is a ternary operator.
        /// </summary>
        /// <param name="expression">Expression eg. improvedzlib == 1</param>
        /// <param name="iftrue">If expression is true return this object</param>
        /// <param name="iffalse">Else if false return this object</param>
        /// <returns>iftrue or iffalse</returns>
        public static object IIF(bool expression, object iftrue, object iffalse)
        {
            // Unlike the ?: operator, the caller has already evaluated both iftrue and iffalse
            // before this runs, and the result is an object that the caller must cast.
            if (expression)
            {
                return iftrue;
            }
            else
            {
                return iffalse;
            }

        }

        /// <summary>
        /// Hashes the string with MD5 and returns uppercase hex; cSystemInfo.GetHASH builds its
        /// machine hash through this overload.
        /// </summary>
        public static String CalculateMD5Hash(String input)
        {
            // step 1, calculate MD5 hash from input
            MD5 md5 = MD5.Create();
            // Encoding.ASCII turns every non-ASCII character into '?', so inputs that differ only
            // in such characters give the same hash.
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);

            // step 2, convert byte array to hex string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // X2 gives two uppercase hex digits per byte, so the 16-byte MD5 becomes a
                // 32-character string.
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Takes the path as a char array and returns "" instead of throwing when the file is
        /// missing or too large; otherwise MD5Calculator produces the same uppercase hex form.
        /// </summary>
        public static String CalculateMD5Hash(Char[] PathToFile)
        {
            //Make sure the file exists and does not exceed 1gb
            if (!System.IO.File.Exists(new String(PathToFile)))
            {
                return "";
            }

            FileInfo fo = new FileInfo(new String(PathToFile));
       
            // 1073741824 is 1024 × 1024 × 1024; a file of exactly that size is still hashed.
            if (fo.Length > 1073741824) { // > 1Gb
                return "";
            }
            return MD5Calculator.calculateFile(new String(PathToFile));
        }
    }

    


    internal class MD5Calculator
    {


        /// <summary>
        /// Reads the whole file into memory and hashes it. Unlike the Functions wrapper, it throws
        /// on a missing file and wraps any read error in a new Exception that carries the original
        /// message.
        /// </summary>
        public static string calculateFile(string fileName)
        {
            if (!File.Exists(fileName)) throw new Exception("File does not exist!");

            // Open file for reading
            byte[] b;
            FileStream fileStream;
            BinaryReader binaryReader;
            try
            {
                fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                binaryReader = new System.IO.BinaryReader(fileStream);

                Int32 Size2GB = Int32.MaxValue;
                // ReadBytes takes an Int32 count, so longer files are refused; the message reports
                // Int32.MaxValue / 1024 / 1024, which is 2047.
                if (fileStream.Length > Size2GB)
                    throw new Exception("Files of over " + (Size2GB / 1024 / 1024).ToString() + " MB are not supported!");

                // The size exception thrown just above is also caught by the catch below and
                // rewrapped as a read error.
                b = binaryReader.ReadBytes((Int32)fileStream.Length);
                fileStream.Close();

            }
            catch (System.Exception _Exception)
            {
                throw new Exception("Can not read contents of file: " + _Exception.Message);
            }

            // Convert to hash
            MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();

            // Same uppercase hex encoding as the string overload, so string and file hashes can be
            // compared in the same form.
            byte[] hash = md5Provider.ComputeHash(b);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }

    }


    /// <summary>
    /// Website enum type
    /// </summary>
    public static class Websites
    {
        /// <summary>
        /// Gets the enums website path
        /// </summary>
        /// <param name="w">Website enum</param>
        /// <returns>site path</returns>
        public static string GetWebsitePathFromEnum(Website w)
        {
            // Every enum value, melravoTalbetec included, maps to the same base address; callers
            // get "" when Register.check() returns false.
            if (!Register.check()){ return ""; }
            switch (w)
            {
                case Website.melravoTalbetec:
                    return "http://www.updates.example/";
                default:
                    return "http://www.updates.example/";
            }
        }

    }

    /// <summary>
    /// Runs CheckForUpdaterUpdates on a BackgroundWorker so the caller is not blocked, then raises
    /// CheckComplete.
    /// </summary>
    public class CheckForUpdaterUpdateThread
    {
        Programs ProgramID;
        public delegate void OnCheckComplete();
        public event OnCheckComplete CheckComplete;

        private BackgroundWorker bw = new BackgroundWorker();

        /// <summary>
        /// The handlers are attached once here, so each Work call reuses the same worker and
        /// ProgramID.
        /// </summary>
        public CheckForUpdaterUpdateThread(Programs Prog)
        {
            ProgramID = Prog;
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
        }

        public void Work()
        {
            // Calling Work again while the previous check is still running makes BackgroundWorker
            // throw InvalidOperationException.
            bw.RunWorkerAsync();
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            MELRAVOProgramPaths.CheckForUpdaterUpdates(ProgramID);
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The event is raised whatever happened in DoWork; the completion arguments, including
            // any error, are not passed on to handlers.
            if (CheckComplete != null)
            {
                CheckComplete();
            }
        }
    }



    /// <summary>
    /// Program paths
    /// </summary>
    public static class MELRAVOProgramPaths
    {
        const string Path_Updater = "\\MELRAVO Updater";
        const string Path_Website = "http://www.updates.example/";

        /// <summary>
        /// Gets a program path on the computer from enum
        /// </summary>
        /// <param name="p">Program enum</param>
        /// <returns>Program enums path</returns>
        public static string GetProgramPath(Programs p)
        {

            // Returns "" when Register.check() returns false.
            if (!Register.check()){ return ""; }
            switch (p)
            {
                case Programs.MELRAVOUpdater:
                    // The updater lives in a fixed folder under the user's Personal (Documents)
                    // folder rather than at a registry-recorded path.
                    return System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path_Updater;

                default:
                    // Other programs read InstallPath from the registry key named by their display
                    // name, and fall back to the Desktop folder when the value is unset.
                    REGISTRYMANAGER REG = new REGISTRYMANAGER(Converter.GetProgramNameFromEnum(p));
                    return (string)(REG.GetKeyValue("InstallPath", Environment.GetFolderPath(Environment.SpecialFolder.Desktop)));
            }

        }

        /// <summary>
        /// Starts the updater process to check for the program
        /// </summary>
        /// <param name="ProgramID">Program ID</param>
        public static void CheckUpdate(Programs ProgramID)
        {
            if (!Register.check()){ return; }
            // The updater executable is looked for beside the running application, not at its
            // registered install path.
            String UpdaterLocation = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar;

            if (!System.IO.File.Exists(UpdaterLocation + "MELRAVO Updater.exe"))
            {
                System.Windows.Forms.MessageBox.Show("Error, the MELRAVO Updater program could not be found within the application directory, please download and reinstall: " + Converter.GetProgramNameFromEnum(ProgramID) + ".exe");
                return;
            }
            // The program's enum value is passed as the updater's only argument; for example, a
            // value of 3 becomes the argument "3".
            System.Diagnostics.Process.Start(UpdaterLocation + "MELRAVO Updater.exe", Convert.ToString((int)ProgramID));


        }

        /// <summary>
        /// Opens the installed updater process for the program
        /// </summary>
        /// <param name="ProgramID">Program ID</param>
        public static void OpenUpdater(Programs ProgramID)
        {
            if (!Register.check()){ return; }
            REGISTRYMANAGER reg = new REGISTRYMANAGER("MELRAVO Updater");
            // "-1" is a sentinel default meaning the updater never recorded its install path.
            String Path = (String)reg.GetKeyValue("InstallPath","-1");
            if (Path == "-1")
            {
                System.Windows.Forms.MessageBox.Show("Error, the MELRAVO Updater program appears to be not installed, please download the updater and initialise it to setup registry keys!");
            }
            else
            {
                // Adds a trailing separator so the executable name can be appended directly.
                if (!Path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    Path += System.IO.Path.DirectorySeparatorChar;
                }
                System.Diagnostics.Process.Start(Path + "MELRAVO Updater.exe", Convert.ToString((int)ProgramID));
            }
        }

        /// <summary>
        /// Compares the hash of the updater with the published one and downloads it again when they differ
        /// </summary>
        public static void CheckForUpdaterUpdates(Programs ProgramID)
        {

            // The updater copy checked here is the one inside the calling program's own install
            // folder, and NAME also picks the remote folder under Path_Website.
            String NAME = Converter.GetProgramNameFromEnum(ProgramID);
            

            REGISTRYMANAGER reg = new REGISTRYMANAGER(Converter.GetProgramNameFromEnum(ProgramID));
            String path = (String)reg.GetKeyValue("InstallPath", (-1).ToString());

            String filepath = path + "\\MELRAVO Updater.exe";
            String hash = "";
            String DownloadedHash = "";

            if (System.IO.File.Exists(filepath))
            {
                hash = MD5Calculator.calculateFile(path + "\\MELRAVO Updater.exe");
                // The temporary info file is named after the current millisecond (0 to 999) inside
                // the install folder; the finally block deletes it whether or not the download or
                // parsing succeeded.
                String InfoPath = path + "\\" + DateTime.Now.Millisecond;
                try
                {
                    WebClient Down = new WebClient();
                    Down.DownloadFile(Path_Website + "Programs/" + NAME + "/MELRAVO Updater.dat", InfoPath);
                    cMELRAVOUpdaterInfo Info = new cMELRAVOUpdaterInfo(InfoPath);
                    // The first entry of the downloaded info is taken as the published hash. The
                    // comparison is an exact, case-sensitive match against the uppercase hex from
                    // calculateFile, and any difference downloads the executable again over the
                    // local one.
                    DownloadedHash = Info.FileInfo[0];
                    if (DownloadedHash != hash)
                    {
                        Down.DownloadFile(Path_Website + "Programs/" + NAME + "/MELRAVO Updater.exe", filepath);
                       
                    }

                }
                catch (Exception) { }
                finally
                {
                    if (System.IO.File.Exists(InfoPath))
                    {
                        System.IO.File.Delete(InfoPath);
                    }
               }
               
            }
            else
            {
                // When the executable is missing it is downloaded straight away with no hash
                // check, and any download failure is ignored.
                try
                {
                    WebClient Down = new WebClient();
                    Down.DownloadFile(Path_Website + "Programs/" + NAME + "/MELRAVO Updater.exe", filepath);
                }
                catch (Exception) { }
            }
        }

        public static string GetUpdaterVersion(Programs ProgramID)
        {
            REGISTRYMANAGER reg = new REGISTRYMANAGER(Converter.GetProgramNameFromEnum(ProgramID));
            // SetUpdaterVersion writes through the string overload, so the value reads back as a
            // string; "" is returned when it was never set.
            Object version = reg.GetKeyValue("UpdaterVersion", "");
            return (string)version;
        }

        

        public static void SetUpdaterVersion(Programs ProgramID, string version)
        {
            REGISTRYMANAGER reg = new REGISTRYMANAGER(Converter.GetProgramNameFromEnum(ProgramID));
            reg.SetKeyValue("UpdaterVersion", version);
        }


        /// <summary>
        /// Overloaded, uses the default license information
        /// </summary>
        /// <param name="p">Program enum</param>
        /// <param name="CurrentVersion">Version of the running program</param>
        public static void InitialRegCheck(Programs p, Int32 CurrentVersion)
        {
            // An empty line array and index -1 make the full overload show the default license
            // form.
            InitialRegCheck(p, CurrentVersion, new String[] { }, -1);
        }

        /// <summary>
        /// Provides all the required registry checks for first initialisation, including license agreement
        /// </summary>
        /// <param name="p">Program enum</param>
        /// <param name="CurrentVersion">Version of the running program</param>
        /// <param name="AdditionalLicenseLines">Extra lines for the license text</param>
        /// <param name="IndexToInsert">Line index where the extra lines are inserted</param>
        public static void InitialRegCheck(Programs p, Int32 CurrentVersion, String[] AdditionalLicenseLines, Int32 IndexToInsert)
        {

            // The license marker is the executable length divided by this ratio; for example, a
            // 3,974,000-byte file gives 2000. Only a size change that crosses a multiple of 1987
            // changes the marker and shows the license again.
            int ratio = 1987; //Divisor for the executable size stored as the license marker

            REGISTRYMANAGER reg = new REGISTRYMANAGER(Converter.GetProgramNameFromEnum(p));

            // The first command-line argument is the running executable's path.
            string path = System.Environment.GetCommandLineArgs()[0];
            if (!path.EndsWith("\\"))
            {
                // Cuts from the last separator to the end; for example, "C:\Apps\Tool\tool.exe"
                // becomes "C:\Apps\Tool".
                path = path.Remove(path.LastIndexOf(Path.DirectorySeparatorChar.ToString(), path.Length), path.Length - path.LastIndexOf(Path.DirectorySeparatorChar.ToString(), path.Length));
            }
            else
            {
                // For a path that already ends in a backslash, only that trailing backslash is
                // removed, because the count works out to 1.
                path = path.Remove(path.LastIndexOf("\\", path.Length - 1), path.Length - path.LastIndexOf("\\", path.Length));
            }
            // The install path is rewritten only when it differs from the stored value; a missing
            // value compares as "-1".
            if ((string)reg.GetKeyValue("InstallPath","-1") != (string)path){
                reg.SetKeyValue("InstallPath", path, RegistryValueKind.String);
            }
            // Unknown lets REGISTRYMANAGER infer the kind from the value, so the Int32 version is
            // stored as a number.
            reg.SetKeyValue("Version", CurrentVersion, RegistryValueKind.Unknown);


            // The size comes from Application.ExecutablePath, independent of the command-line path
            // used for InstallPath.
            FileInfo f = new FileInfo(System.Windows.Forms.Application.ExecutablePath);

            // Both sides go through ToString, so the comparison works whatever registry kind the
            // marker was stored as; a missing marker reads as "-1" and shows the form.
            if ((f.Length / ratio).ToString() != reg.GetKeyValue("FR", "-1").ToString())
            {

                String ProgramName = Converter.GetProgramNameFromEnum(p);
                String Title = "License Agreement: " + ProgramName;
                
                frmLicense f2;
                // The default form is used when either no insertion index or no extra lines are
                // given.
                if (IndexToInsert < 0 || AdditionalLicenseLines.Length < 1)
                {
                     f2 = new frmLicense(); //uses default license information
                     f2.Text = Title;
                }
                else
                {
                     f2 = new frmLicense(AdditionalLicenseLines, IndexToInsert); //inserts the additional license lines
                     f2.Text = Title;
                }
                // ShowDialog blocks until the user closes the form.
                DialogResult result = f2.ShowDialog();
                // Cancel records -1 as the marker and exits, so the form appears again on the next
                // start; any result other than OK or Cancel leaves the marker as it was.
                if (result == DialogResult.Cancel)
                {
                    reg.SetKeyValue("FR", -1, RegistryValueKind.Unknown);
                    Application.Exit();
                    return;
                }
                else if (result == DialogResult.OK)
                {
                    MessageBox.Show("Thankyou for accepting the license agreement, you may now use the software", "Thankyou", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Storing the current marker keeps the form from reappearing until the marker
                    // changes.
                    reg.SetKeyValue("FR", (f.Length / ratio), RegistryValueKind.Unknown);
                }
            }
        }

      

        /// <summary>
        /// Checks the updater for updates and downloads new binaries if needed
        /// </summary>
        public static void UpdateUpdater()
        {
            // Reads the updater's own registry key; "-1" for InstallPath means it was never
            // installed.
            REGISTRYMANAGER reg = new REGISTRYMANAGER("MELRAVO Updater");

            string path = (String)reg.GetKeyValue("InstallPath", "-1");

            UInt32 currentBuild;
            UInt32 fileCount;
            String[] information;

            if (path == "-1") //first time install so first time initialise
            {
                // First install: the info is read into the default updater folder and, on success,
                // every listed file is downloaded there and the build is recorded.
                if (ReadUpdaterInfo(GetProgramPath(Programs.MELRAVOUpdater), out currentBuild, out fileCount, out information))
                {
                    DownloadUpdaterFiles(GetProgramPath(Programs.MELRAVOUpdater), fileCount, information);
                    reg.SetKeyValue("Version", currentBuild);
                }
            }
            else
            {
                if (!path.EndsWith("\\"))
                {
                    path += "\\";
                }
                // An existing install reads the info into its own folder and downloads files only
                // when the build there is newer.
                if (ReadUpdaterInfo(path, out currentBuild, out fileCount, out information))
                {
                    // The comparison is done in long; for example, a missing Version reads as -1,
                    // and -1 < 1 starts a download for build 1.
                    Int32 versionThatIHave = (Int32)reg.GetKeyValue("Version", -1);
                    if (versionThatIHave < currentBuild)
                    {
                        DownloadUpdaterFiles(path, fileCount, information);
                    }
                }
            }
        }

        /// <summary>
        /// Downloads the updater information file into the folder and reads the build number and file list
        /// </summary>
        private static Boolean ReadUpdaterInfo(String folder, out UInt32 currentBuild, out UInt32 fileCount, out String[] information)
        {
            // The folder is created first so the downloaded info file has somewhere to be written.
            cDownload file = new cDownload();
            String infoFile = folder;
            if (!Directory.Exists(infoFile))
            {
                Directory.CreateDirectory(infoFile);
            }
            if (!infoFile.EndsWith("\\"))
            {
                infoFile += "\\";
            }
            infoFile += "MELRAVO Updater.dat";

            String infoURL = Path_Website;
            if (!infoURL.EndsWith("\\"))
            {
                infoURL += "\\";
            }
            infoURL += "Programs/\\MELRAVO Updater\\MELRAVO Updater.dat";

            // These values only satisfy the out parameters; callers use the outputs only when
            // Success is true.
            currentBuild = 1;
            fileCount = 1;
            information = new String[] { "blah" };

            Boolean Success = false;

            FileStream fs = null;
            try
            {
                // cDownload is given the URL and the local target, and the file is then read back
                // from that target.
                file.Initialise(new Uri(infoURL), infoFile);
                fs = new FileStream(infoFile, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                // Layout: a skipped 4-byte header, the build number, the file count, then that
                // many length-prefixed strings as BinaryReader.ReadString reads them.
                br.ReadUInt32(); //Skip header
                currentBuild = br.ReadUInt32();
                fileCount = br.ReadUInt32();
                information = new String[fileCount];
                for (int i = 0; i < fileCount; i++)
                {
                    information[i] = br.ReadString();
                }
                br.Close();
                Success = true;
            }
            catch (Exception) { }
            finally
            { 
                if (fs != null)
                {
                    fs.Close();
                }
                // The info file is deleted in every case, so it is only a transient copy;
                // File.Delete does not throw when the file is absent.
                File.Delete(infoFile);
            }
            return Success;
        }

        /// <summary>
        /// Downloads every listed updater file into the target folder
        /// </summary>
        private static void DownloadUpdaterFiles(String targetPath, UInt32 fileCount, String[] information)
        {
            String FilePath = Path_Website;
            if (!FilePath.EndsWith("\\"))
            {
                FilePath += "\\";
            }
            String SelectedPath = targetPath;
            if (!SelectedPath.EndsWith("\\"))
            {
                SelectedPath += "\\";
            }
            FilePath += "Programs/\\MELRAVO Updater\\";
            // The loop uses fileCount rather than information.Length; on success ReadUpdaterInfo
            // sizes the array from that same count.
            for (int i = 0; i < fileCount; i++)
            {
                // A listed name must stay inside the updater folder
                if (Path.IsPathRooted(information[i]) || information[i].Split('\\', '/').Contains(".."))
                {
                    // Rooted names and names with a ".." segment, such as "C:\x.dll" or
                    // "..\x.dll", are skipped, while "sub/a.dll" is kept.
                    continue;
                }
                cDownload fileDL = new cDownload();
                // Each name is appended both to the remote folder and to the target folder, so the
                // remote layout is mirrored locally.
                fileDL.Initialise(new Uri(FilePath + information[i]), SelectedPath + information[i]);
            }
        }
    }


    /// <summary>
    /// Maps between Programs values and display names, which also serve as registry key names in
    /// REGISTRYMANAGER; both methods must list the same pairs so that a name converts back to the
    /// same value.
    /// </summary>
    public static class Converter
    {

        public static String GetProgramNameFromEnum(Programs e)
        {
            // Returns "" when Register.check() returns false; a value that no branch matches, such
            // as Programs.Error, gives "ERROR".
            if (!Register.check()) { return ""; }
            if (e == Programs.PopModScripter)
            {
                return "Populous MOD Scripter";
            }
            else if (e == Programs.PopModScriptHex)
            {
                return "PopMODScriptHex";
            }
            else if (e == Programs.PopModScriptRunner)
            {
                return "Populous Mod Script Runner";
            }
            else if(e == Programs.GetFile)
            {
                return "GetFileApp";
            }
            else if (e == Programs.MELRAVOUpdater)
            {
                return "MELRAVO Updater";
            }
           else if (e == Programs.STAII_Launcher)
            {
                return "STAII_Launcher";
            }
           else if (e == Programs.SMediaPlayer)
           {
               return "Smart Media Player";
           }
           else if (e == Programs.PopulousPlayers)
           {
               return "Populous Players";
           }
           else if (e == Programs.PopulousRndMap)
           {
               return "Populous Map Generator";
           }
           else if (e == Programs.PopulousHDRScanner)
           {
               return "Populous HDR Scanner";
           }
           else if (e == Programs.PopulousSoundEditor)
           {
               return "Populous Sound Editor";
           }
           else if(e == Programs.PopulousAIScripter_2)
           {
                return "Populous Scripter 2.0";
           }
           else if(e == Programs.PopulousHDREditor)
           {
                return "Populous Header Editor";
           }
           else if(e == Programs.PopulousMapEditor_2)
           {
               return "Populous Land Editor";
           }
           else if (e == Programs.PopulousMarkerEditor_2)
           {
               return "Populous Marker Editor 2.0";
           }
           else if (e == Programs.PopulousIDE)
           {
               return "Populous IDE";
           }
           else
           {
               return "ERROR";
           }
        }

        /// <summary>
       /// Gets the program enum from the string name of a populous program
       /// </summary>
       /// <param name="e">Program name</param>
       /// <returns>Program enum, or Programs.Error</returns>
        public static Programs GetProgramFromString(String e)
        {
            // Matching is exact and case-sensitive; an unknown name, or a false Register.check(),
            // gives Programs.Error.
            if (!Register.check()) { return Programs.Error; }
            if (e == "Populous MOD Scripter")
            {
                return Programs.PopModScripter;
            }
            else if (e == "PopMODScriptHex")
            {
                return Programs.PopModScriptHex;
            }
            else if (e == "Populous Mod Script Runner")
            {
                return Programs.PopModScriptRunner;
            }
            else if (e == "GetFileApp")
            {
                return Programs.GetFile;
            }
            else if (e == "MELRAVO Updater")
            {
                return Programs.MELRAVOUpdater;
            }
            else if (e == "STAII_Launcher")
            {
                return Programs.STAII_Launcher;
            }
            else if (e == "Smart Media Player")
            {
                return Programs.SMediaPlayer;
            }
            else if (e == "Populous Players")
            {
                return Programs.PopulousPlayers;
            }
            else if (e == "Populous Map Generator")
            {
                return Programs.PopulousRndMap;
            }
            else if (e == "Populous HDR Scanner")
            {
                return Programs.PopulousHDRScanner;
            }
            else if (e == "Populous Sound Editor")
            {
                return Programs.PopulousSoundEditor;
            }
            else if (e == "Populous Scripter 2.0")
            {
                return Programs.PopulousAIScripter_2;
            }
            else if (e == "Populous Header Editor")
            {
                return Programs.PopulousHDREditor;
            }
            else if(e == "Populous Land Editor"){
                return Programs.PopulousMapEditor_2;
            }
             else if (e == "Populous Marker Editor 2.0"){
                 return Programs.PopulousMarkerEditor_2;
            }
              else if (e == "Populous IDE"){
                 return Programs.PopulousIDE;
            }
            else
            {
                return Programs.Error;
            }
        }

      
       public static string GetProgramNameFromInteger(Int32 i)
       {
          // Any integer is cast with no range check; integers that no branch matches come back as
          // "ERROR".
          return GetProgramNameFromEnum((Programs)i);
       }
    }
}
