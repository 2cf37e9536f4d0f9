using System;
using System.Diagnostics;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// One of the programs started as its user starts it (mono, MONO_IOMAP=all, on the test's display),
    /// worked with the mouse and keyboard through xdotool.
    /// </summary>
    public sealed class RunningProgram : IDisposable
    {
        public readonly Process Process;

        public RunningProgram(String exe, String updaterLog)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\"");
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["MELRAVO_UPDATER_LOG"] = updaterLog;
            // the windows this test process closed go away only once its own messages are handled
            System.Windows.Forms.Application.DoEvents();
            Process = Process.Start(psi);
        }

        private static String XDoTool(String args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("xdotool", args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            using (Process p = Process.Start(psi))
            {
                String output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>The window with this title, waiting up to a minute for it; null when none comes</summary>
        public String Window(String title)
        {
            for (int i = 0; i < 600; i++)
            {
                String found = XDoTool("search --onlyvisible --pid " + Process.Id + " --name \"^" + title + "$\"").Trim();
                if (found != "")
                {
                    // a window is mapped before the program is ready for its input
                    Thread.Sleep(2500);
                    return found.Split('\n')[0];
                }
                Thread.Sleep(100);
            }
            return null;
        }

        /// <summary>
        /// Clicks at a point of the window given in its designer's client size; the window may be scaled
        /// to its font, so the point is scaled with it
        /// </summary>
        public void Click(String window, int x, int y, int designedWidth, int designedHeight)
        {
            int left = 0, top = 0, width = designedWidth, height = designedHeight;
            foreach (String line in XDoTool("getwindowgeometry --shell " + window).Split('\n'))
            {
                if (line.StartsWith("X=")) left = int.Parse(line.Substring(2));
                if (line.StartsWith("Y=")) top = int.Parse(line.Substring(2));
                if (line.StartsWith("WIDTH=")) width = int.Parse(line.Substring(6));
                if (line.StartsWith("HEIGHT=")) height = int.Parse(line.Substring(7));
            }
            XDoTool("mousemove " + (left + x * width / designedWidth) + " " + (top + y * height / designedHeight) + " click 1");
            Thread.Sleep(500);
        }

        public void Key(String window, String key)
        {
            XDoTool("key --window " + window + " " + key);
            Thread.Sleep(500);
        }

        public void Dispose()
        {
            if (!Process.HasExited)
            {
                Process.Kill();
            }
        }
    }
}
