/*
 * Extends the XNA font processor so that each character in messages.txt gets a glyph in the built
 * sprite font. The file is registered as a dependency, so editing it triggers a rebuild.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;
using System.IO;
using System.Text;

namespace WindowsGameLibrary1
{
	[ContentProcessor]
	public class DefaultFontProcessor : FontDescriptionProcessor
	{
		public override SpriteFontContent Process(FontDescription input, ContentProcessorContext context)
		{
			// messages.txt を依存ファイルとして登録し、内容を読み込む

			var messages = Path.GetFullPath("messages.txt");
			context.AddDependency(messages);

			// Encoding.Default is the system's ANSI code page, so the file must be saved in that
			// encoding.
			var message = File.ReadAllText(messages, Encoding.Default);

			// メッセージ内の文字の Glyph を追加
			foreach (char ch in message)
			{
				input.Characters.Add(ch);
			}

			// The characters must be added before this call, because the base processor builds
			// glyphs only for characters already in input.Characters.
			return base.Process(input, context);
		}
	}
}
