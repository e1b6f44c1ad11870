/*
 * Builds one sprite font outside the content build. It reads the Asset element of a .spritefont
 * XML file and fills an XNA FontDescription with the font name, size, spacing and every character
 * of each CharacterRegion, always in Regular style. It then runs DefaultFontProcessor on the
 * description with a context that prints dependencies, and prints the character count before and
 * after processing.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using WindowsGameLibrary1;

namespace FontProcessorExample
{
    /// <summary>
    /// Does the content build's part for one font: reads the font description given (default
    /// DefaultFont.spritefont) from the working directory, where messages.txt also lies, runs
    /// DefaultFontProcessor on it and prints what it built.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Processor context whose dependency reports are printed to the console.
        /// </summary>
        class BuildContext : ContentProcessorContext
        {
            public override void AddDependency(string filename)
            {
                Console.WriteLine("Dependency: " + filename);
            }
        }

        static void Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : "DefaultFont.spritefont";
            // The root must hold an Asset element. The XElement casts below turn the text of its
            // children into string and float.
            XElement asset = XDocument.Load(file, LoadOptions.PreserveWhitespace).Root.Element("Asset");
            FontDescription description = new FontDescription((string)asset.Element("FontName"),
                (float)asset.Element("Size"), (float)asset.Element("Spacing"), FontDescriptionStyle.Regular);
            foreach (XElement region in asset.Descendants("CharacterRegion"))
            {
                // Only the first character of Start and End is read, and the loop includes End.
                // Example: Start ' ' and End '~' add 95 characters.
                for (char c = ((string)region.Element("Start"))[0]; c <= ((string)region.Element("End"))[0]; c++)
                {
                    description.Characters.Add(c);
                }
            }
            Console.WriteLine("Font: " + description.FontName + " " + description.Size + " (" + description.Characters.Count + " characters described)");

            // The built font's CharacterMap count is printed so it can be compared with the
            // described count printed above.
            SpriteFontContent font = new DefaultFontProcessor().Process(description, new BuildContext());
            Console.WriteLine("Built: " + font.FontName + ", " + font.CharacterMap.Count + " characters");
        }
    }
}
