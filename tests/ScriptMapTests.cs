/*
 * Runs frmTedRGM's level generator on script files: ScreenUser answers the script file dialog with
 * the path, the form writes its result as rndmaptemp.dat and .hdr in the program folder, and the
 * tests read its land data and those files. xUnit makes a new instance for each test and disposes
 * it, so both files are deleted after every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Populous_IDE;
using Xunit;

namespace Tests
{
    /// <summary>frmTedRGM generating a level from a script through the rmg stand-in</summary>
    public class ScriptMapTests : IDisposable
    {
        private readonly String temp = Path.Combine(Application.StartupPath, "rndmaptemp");

        public void Dispose()
        {
            File.Delete(temp + ".dat");
            File.Delete(temp + ".hdr");
        }

        public static String Script(String text)
        {
            String path = Path.Combine(Levels.Folder(), "island.rms");
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Each call builds a new generator, whose Generate opens the file dialog the ScreenUser
        /// answers, and returns a copy of the land heights.
        /// </summary>
        private static ushort[] Generate(String script, int seed, ScreenUser user)
        {
            using (frmTedRGM generator = new frmTedRGM())
            {
                generator.Show();
                generator.Generate(seed);
                Assert.True(generator.generatedSuccessfully);
                Assert.Contains("land tiles", ScreenUser.Field<TextBox>(generator, "txtStats").Text);
                return generator.ManTemp.LandData.Cast<ushort>().ToArray();
            }
        }

        [Fact]
        public void SeedAndScriptDecideTheGeneratedLevel()
        {
            String script = Script("# an island\nland = 30\nsmooth = 8\nheight = 700\n");
            using (ScreenUser user = new ScreenUser(f => ScreenUser.AnswerFileDialog(f, script)))
            {
                // The same seed and script give the same land, another seed gives different land,
                // and the written files have the level and header sizes Levels uses.
                ushort[] first = Generate(script, 5, user);
                Assert.Equal(first, Generate(script, 5, user));
                Assert.NotEqual(first, Generate(script, 6, user));
                Assert.Contains(first, h => h > 0);
                Assert.Equal(192137, new FileInfo(temp + ".dat").Length);
                Assert.Equal(616, new FileInfo(temp + ".hdr").Length);
            }
        }

        [Fact]
        public void EmptyScriptShowsTheGeneratorsError()
        {
            using (frmTedRGM generator = new frmTedRGM())
            {
                // A script of only a blank line and a comment counts as empty, so the generator
                // reports it and does not flag success.
                String empty = Script("\n# nothing\n");
                using (ScreenUser user = new ScreenUser(f => ScreenUser.AnswerFileDialog(f, empty)))
                {
                    generator.Generate(1);
                    Assert.Equal("The script is empty", user.Messages.Single());
                }
                Assert.False(generator.generatedSuccessfully);
            }
        }
    }
}
