// Stand-in for the XNA 3.1 content pipeline (which can't be had here): the pieces a font processor
// uses. The content build that hosts processors is not rebuilt; a caller runs Process itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.Content.Pipeline
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ContentProcessorAttribute : Attribute
    {
        public string DisplayName { get; set; }
    }

    /// <summary>What the content build hands a processor; the host implements it.</summary>
    public abstract class ContentProcessorContext
    {
        public abstract void AddDependency(string filename);
    }

    public abstract class ContentProcessor<TInput, TOutput>
    {
        public abstract TOutput Process(TInput input, ContentProcessorContext context);
    }
}

namespace Microsoft.Xna.Framework.Content.Pipeline.Graphics
{
    public enum FontDescriptionStyle { Regular, Bold, Italic }

    /// <summary>A font to build: its name, size, spacing, style and the characters it must hold.</summary>
    public class FontDescription
    {
        private readonly HashSet<char> characters = new HashSet<char>();

        public FontDescription(string fontName, float size, float spacing, FontDescriptionStyle fontStyle)
        {
            FontName = fontName;
            Size = size;
            Spacing = spacing;
            Style = fontStyle;
        }

        public string FontName { get; set; }
        public float Size { get; set; }
        public float Spacing { get; set; }
        public FontDescriptionStyle Style { get; set; }
        public ICollection<char> Characters { get { return characters; } }
    }

    /// <summary>The built font: the description's name and size, and its characters in order.</summary>
    public class SpriteFontContent
    {
        public string FontName { get; internal set; }
        public float Size { get; internal set; }
        public List<char> CharacterMap { get; internal set; }
    }
}

namespace Microsoft.Xna.Framework.Content.Pipeline.Processors
{
    using Microsoft.Xna.Framework.Content.Pipeline.Graphics;

    public class FontDescriptionProcessor : ContentProcessor<FontDescription, SpriteFontContent>
    {
        public override SpriteFontContent Process(FontDescription input, ContentProcessorContext context)
        {
            if (input == null) throw new ArgumentNullException("input");
            return new SpriteFontContent
            {
                FontName = input.FontName,
                Size = input.Size,
                CharacterMap = input.Characters.OrderBy(c => c).ToList()
            };
        }
    }
}
