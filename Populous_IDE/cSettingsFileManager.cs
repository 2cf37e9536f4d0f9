/*
 * Stores the IDE's settings in settings.dat, next to the executable, as a binary record with a
 * fixed order. Save writes each field in turn with BinaryWriter, and Load reads them back in
 * exactly that order, so the two field sequences must always be changed together. The last-saved
 * path is written after the fixed part only when AutoLoad is set, and Load reads it only in that
 * case. Until Load succeeds, every field keeps the default value it was initialised with.
 */
namespace Populous_IDE
{
    using System;
    using System.Windows.Forms;
    using System.IO;

    using QuaraNix;

    // just provides a nice little way to store the settings for the ide
    // rather than read from the registry every time on startup

    class cSettingsFileManager
    {
        /// <summary>
        /// This is static and is worked out once, from the startup folder, when the type is first
        /// used.
        /// </summary>
        public static string Path = Application.StartupPath + "\\settings.dat";

        /// <summary>
        /// This property reads and writes the public LastSavedPath field below, so both names give
        /// the same value.
        /// </summary>
        public string LastSaved { get { return LastSavedPath; } set { LastSavedPath = value; } }

        public string LastSavedPath = "";
        public int FlashInterval = 1000;
        public bool FlashSelected = true;
        public bool ShowObjects = true;
        public TwoDeeMapDisplaySize RenderSize = TwoDeeMapDisplaySize.Factor4;
        public bool AutoLoad = false;
        public bool AutoSave = true;
        public int AutoSaveInterval = 10;
        public bool Map2d = true;
        public bool HeaderProperties = true;
        public bool MarkerForm = true;
        public bool ObjectForm = true;
        public bool LandTools = true;

        public int HeaderPropertiesDockState = (int)WeifenLuo.WinFormsUI.Docking.DockState.DockRight;

        /// <summary>
        /// This equals the byte length of the fixed record: four Int32 values at 4 bytes each make
        /// 16, and nine bools at 1 byte each make 9, so 16 + 9 = 25.
        /// </summary>
        public const long MinFileSize = 25;

        public bool Load()
        {
            // A file that is missing or shorter than the fixed record skips to the error box at
            // the end and returns false.
            if (File.Exists(Path) == true && new FileInfo(Path).Length >= MinFileSize)
            {
                FileStream file = new FileStream(Path, FileMode.Open, FileAccess.Read);
                BinaryReader BrFile = new BinaryReader(file);

                try
                {
                    // Load the common settings, which are essential to IDE runtime
                    this.FlashInterval = BrFile.ReadInt32();
                    this.FlashSelected = BrFile.ReadBoolean();
                    this.ShowObjects = BrFile.ReadBoolean();
                    this.RenderSize = (TwoDeeMapDisplaySize)BrFile.ReadInt32();
                    this.AutoLoad = BrFile.ReadBoolean();
                    this.AutoSave = BrFile.ReadBoolean();
                    this.AutoSaveInterval = BrFile.ReadInt32();
                    this.Map2d = BrFile.ReadBoolean();
                    this.HeaderProperties = BrFile.ReadBoolean();
                    this.MarkerForm = BrFile.ReadBoolean();
                    this.ObjectForm = BrFile.ReadBoolean();
                    this.LandTools = BrFile.ReadBoolean();
                    this.HeaderPropertiesDockState = BrFile.ReadInt32();

                    // If told to autoload load the last map, else don't worry about it.
                    if (this.AutoLoad)
                    {
                        // The path is present only if bytes remain after the fixed record. A file
                        // written while AutoLoad was off ends here, so it takes the info-box
                        // branch instead of throwing at end of stream.
                        if (BrFile.BaseStream.Position != BrFile.BaseStream.Length)
                        {
                            // ReadString reads the length prefix that BinaryWriter.Write(string)
                            // put in front of the text.
                            this.LastSavedPath = BrFile.ReadString();
                        }
                        else
                        {
                            MBox.InfoBox("There was a slight problem when loading the last map saved path, this is not fatal, please dismiss this message; However if you see this message a lot, please delete the \"settings.dat\" file located along with the exe! Thankyou.");
                        }
                    }
                    else
                    {
                        Console.Write("Loading last saved path skipped");
                    }

                    // Closing again in finally is harmless, because closing an already closed
                    // stream has no effect.
                    BrFile.Close();
                    file.Close();
                    return true;
                }
                catch (Exception x)
                {
                    // After this box the method does not return; it falls through to the general
                    // error box and then returns false, so a read failure shows two messages.
                    MBox.ErrorBox(String.Format("There was a problem while loading the settings file! : \"{0}\"", x.Message));
                }
                finally
                {
                    if (BrFile != null)
                        BrFile.Close();
                    if (file != null)
                        file.Close();
                }
            }
            MBox.ErrorBox("There was a problem while loading the settings file! File invalid or size mismatch.");
            return false;
        }

        public bool Save()
        {
            // FileMode.Create truncates an existing file, so no bytes from a longer earlier record
            // are left behind.
            FileStream file = new FileStream(Path, FileMode.Create, FileAccess.Write);
            BinaryWriter BwFile = new BinaryWriter(file);

            try
            {
                BwFile.Write(this.FlashInterval);
                BwFile.Write(this.FlashSelected);
                BwFile.Write(this.ShowObjects);
                BwFile.Write((int)this.RenderSize);
                BwFile.Write(this.AutoLoad);
                BwFile.Write(this.AutoSave);
                BwFile.Write(this.AutoSaveInterval);
                BwFile.Write(this.Map2d);
                BwFile.Write(this.HeaderProperties);
                BwFile.Write(this.MarkerForm);
                BwFile.Write(this.ObjectForm);
                BwFile.Write(this.LandTools);
                BwFile.Write(this.HeaderPropertiesDockState);

                // Write only the string, size unknown otherwise
                if (this.AutoLoad)
                {
                    // The length prefix written with the string is what lets Load's ReadString
                    // find where the string ends.
                    BwFile.Write(this.LastSavedPath.ToString());
                }
                else
                {
                    Console.WriteLine("Saving last saved file path skipped");
                }

                // Persaverance! :D
                BwFile.Close();
                file.Close();
                return true;
            }
            catch (Exception x)
            {
                MBox.ErrorBox(String.Format("There was a problem while saving the settings file! : \"{0}\"", x.Message));
            }
            finally
            {
                if (BwFile != null)
                    BwFile.Close();
                if (file != null)
                    file.Close();
            }

            // This line is reached only after the catch block has reported an exception.
            return false;
        }
    }
}
