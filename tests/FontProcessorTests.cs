/*
 * Checks that DefaultFontProcessor puts every character of messages.txt, read from the current
 * directory, into the font's character map and registers that file with the context by its full
 * path. The folder is made the process's current directory for the run and restored before it is
 * deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using WindowsGameLibrary1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class FontProcessorTests
    {
        /// <summary>
        /// Stands in for the content build's host and keeps each AddDependency call, so the test
        /// can see which file the processor registered.
        /// </summary>
        class RecordingContext : ContentProcessorContext
        {
            public readonly List<string> Dependencies = new List<string>();
            public override void AddDependency(string filename) { Dependencies.Add(filename); }
        }

        [Fact]
        public void ProcessAddsEveryCharacterOfMessagesAndRegistersTheFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fontproc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string before = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = dir;
                // The file holds seven distinct characters (Z, q, ~ and four katakana), so with
                // the 'A' already in the description the map must hold exactly 8. A stray line
                // break or any other extra character taken from the file would break that count.
                File.WriteAllText("messages.txt", "Zq~ステージ", Encoding.Default);
                FontDescription description = new FontDescription("DejaVu Sans", 18, 0, FontDescriptionStyle.Regular);
                description.Characters.Add('A');
                RecordingContext context = new RecordingContext();

                SpriteFontContent font = new DefaultFontProcessor().Process(description, context);

                // The dependency must be the absolute path inside the temporary folder, not the
                // bare file name.
                Assert.Equal(new[] { Path.Combine(dir, "messages.txt") }, context.Dependencies);
                Assert.Equal(8, font.CharacterMap.Count);
                foreach (char c in "AZq~ステージ")
                {
                    Assert.Contains(c, font.CharacterMap);
                }
            }
            finally
            {
                Environment.CurrentDirectory = before;
                Directory.Delete(dir, true);
            }
        }
    }
}
