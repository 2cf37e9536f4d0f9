// Stand-in for the rmg library's random map script (rmg.RMS.RandomMapScript), an outside generator library
// that no registry serves; a script language interpreter would outgrow its one caller (frmTedRGM). This one
// reads a plain script of "name = value" lines ('#' starts a comment):
//   land = 0..100     share of the map that is land (default 45)
//   smooth = 0..50    smoothing passes over the noise (default 6)
//   height = 1..1024  height of the highest land (default 900)
using System;
using System.Collections.Generic;
using System.IO;

namespace rmg
{
    namespace RMS
    {
        public class RandomMapScript
        {
            public String Errors = "";
            public int Land = 45;
            public int Smooth = 6;
            public int Height = 900;

            public RandomMapScript(String script)
            {
                if (script != null)
                {
                    Read(script);
                }
            }

            /// <summary>Reads the script file; false, with the reasons in Errors, when it can't be used</summary>
            public bool LoadRMS(String path)
            {
                String text;
                try
                {
                    text = File.ReadAllText(path);
                }
                catch (Exception e)
                {
                    Errors = "The script could not be read: " + e.Message;
                    return false;
                }
                return Read(text);
            }

            private bool Read(String text)
            {
                List<String> errors = new List<String>();
                int settings = 0;
                String[] lines = text.Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    String line = lines[i].Split('#')[0].Trim();
                    if (line == "")
                    {
                        continue;
                    }
                    String[] parts = line.Split('=');
                    int value;
                    if (parts.Length != 2 || !int.TryParse(parts[1].Trim(), out value))
                    {
                        errors.Add("Line " + (i + 1) + ": expected name = number");
                        continue;
                    }
                    switch (parts[0].Trim().ToLowerInvariant())
                    {
                        case "land": Land = Math.Max(0, Math.Min(100, value)); break;
                        case "smooth": Smooth = Math.Max(0, Math.Min(50, value)); break;
                        case "height": Height = Math.Max(1, Math.Min(1024, value)); break;
                        default: errors.Add("Line " + (i + 1) + ": unknown setting " + parts[0].Trim()); continue;
                    }
                    settings++;
                }
                if (settings == 0 && errors.Count == 0)
                {
                    errors.Add("The script is empty");
                }
                Errors = String.Join("\n", errors.ToArray());
                return errors.Count == 0;
            }
        }
    }
}
