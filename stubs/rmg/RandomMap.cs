// Stand-in for the rmg library's map generator (rmg.RandomMap), an outside library that no registry serves.
// It makes a 128x128 height map from the seed (the same seed gives the same map) and the script's settings:
// seeded noise, smoothed with wrap-around, then cut at the water line that leaves the script's share of
// land. The level file is 192137 bytes with the heights as UInt16 from offset 0 (the rest zero), the header
// 616 zero bytes.
using System;
using System.IO;
using System.Windows.Forms;
using rmg.RMS;

namespace rmg
{
    public class RandomMap
    {
        public const int LevelSize = 192137;
        public const int HeaderSize = 616;

        public TextBox ProcessText;
        public ProgressBar ProgressBar;
        public bool Progress;
        public String Statistics = "";
        private ushort[,] heights = new ushort[128, 128];

        private void Report(String line, int percent)
        {
            if (!Progress)
            {
                return;
            }
            if (ProcessText != null)
            {
                ProcessText.AppendText(line + Environment.NewLine);
            }
            if (ProgressBar != null)
            {
                ProgressBar.Value = ProgressBar.Minimum + (ProgressBar.Maximum - ProgressBar.Minimum) * percent / 100;
            }
        }

        public void GenerateMap(RandomMapScript script, int players, int seed, bool overwrite)
        {
            Random r = new Random(seed);
            double[,] noise = new double[128, 128];
            Report("Seed " + seed + ": making noise", 0);
            for (int x = 0; x < 128; x++)
                for (int y = 0; y < 128; y++)
                    noise[x, y] = r.NextDouble();
            for (int pass = 0; pass < script.Smooth; pass++)
            {
                double[,] next = new double[128, 128];
                for (int x = 0; x < 128; x++)
                    for (int y = 0; y < 128; y++)
                        next[x, y] = (noise[x, y] * 4 + noise[(x + 1) % 128, y] + noise[(x + 127) % 128, y] + noise[x, (y + 1) % 128] + noise[x, (y + 127) % 128]) / 8;
                noise = next;
                Report("Smoothing pass " + (pass + 1), 10 + 70 * (pass + 1) / Math.Max(1, script.Smooth));
            }

            double[] sorted = new double[128 * 128];
            Buffer.BlockCopy(noise, 0, sorted, 0, sorted.Length * sizeof(double));
            Array.Sort(sorted);
            int water = sorted.Length * (100 - script.Land) / 100;
            double waterLine = water >= sorted.Length ? double.MaxValue : sorted[water];
            double top = sorted[sorted.Length - 1];
            int landTiles = 0;
            for (int x = 0; x < 128; x++)
                for (int y = 0; y < 128; y++)
                {
                    heights[x, y] = noise[x, y] < waterLine ? (ushort)0 : (ushort)(1 + (script.Height - 1) * (noise[x, y] - waterLine) / Math.Max(top - waterLine, 1e-9));
                    landTiles += heights[x, y] > 0 ? 1 : 0;
                }
            Statistics = "Seed: " + seed + "  Players: " + players + "  Land tiles: " + landTiles;
            Report("Done: " + landTiles + " land tiles", 100);
        }

        public byte[] GetLevelFile()
        {
            byte[] level = new byte[LevelSize];
            Buffer.BlockCopy(heights, 0, level, 0, 128 * 128 * 2);
            return level;
        }

        public byte[] GetHeaderFile()
        {
            return new byte[HeaderSize];
        }
    }
}
