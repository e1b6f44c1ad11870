/*
 * Measures and draws text one character at a time, using a texture made for each character on
 * first use and kept, along with that character's size, in private caches. Characters that get no
 * texture still take up width but draw nothing. Draw needs Batch, which ViewManager.LoadContent
 * sets, and skips the drawing while Batch is null. Draw clips each glyph to a rectangle and
 * returns the point where the next character would start.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using net.zalsatia.gui.control;

namespace net.zalsatia.gui.util {
	/// <summary>
	/// 文字を一文字ずつのテクスチャにして描画する。
	/// テクスチャはSpriteGeneratorで白く作り、描画するときに色を付ける。
	/// </summary>
	public static class FontDraw {
		private static readonly Dictionary<char, Texture2D> glyphs = new Dictionary<char, Texture2D>();
		private static readonly Dictionary<char, Size> sizes = new Dictionary<char, Size>();

		/// <summary>描画に使うスプライトバッチ。ViewManagerが設定する。</summary>
		internal static SpriteBatch Batch;

		private static Texture2D Glyph(char c) {
			Texture2D texture;
			// The glyph is generated in white so that Draw can tint it any colour. A null result
			// is cached as well, so it is not generated again.
			if (!glyphs.TryGetValue(c, out texture)) {
				texture = SpriteGenerator.CreateFont(c, System.Drawing.Color.White.ToArgb());
				glyphs.Add(c, texture);
			}
			return texture;
		}

		public static Size GetSize(char c) {
			Size size;
			if (!sizes.TryGetValue(c, out size)) {
				Texture2D texture = Glyph(c);
				// 空白など、テクスチャにならない文字は「!」の高さと半分の幅にする。
				if (texture != null) {
					size = new Size(texture.Width, texture.Height);
				} else {
					// If '!' is 16 high, a space with no texture becomes 8 wide and 16 high.
					int line = GetSize('!').Height;
					size = new Size(line / 2, line);
				}
				sizes.Add(c, size);
			}
			return size;
		}

		public static Size GetSize(string text) {
			// Starting from the height of '!' means an empty string measures 0 wide but still one
			// line high.
			Size size = new Size(0, GetSize('!').Height);
			foreach (char c in text) {
				Size s = GetSize(c);
				size.Width += s.Width;
				size.Height = System.Math.Max(size.Height, s.Height);
			}
			return size;
		}

		/// <summary>
		/// 文字列を一行で描画する。clipからはみ出した部分は描かない。
		/// </summary>
		/// <returns>次の文字を描く位置。</returns>
		public static Point Draw(string text, Point position, Rectangle clip, Color color) {
			Point pos = position;
			foreach (char c in text) {
				Size size = GetSize(c);
				Texture2D texture = Glyph(c);
				Rectangle dst = new Rectangle(pos.X, pos.Y, size.Width, size.Height);
				if (texture != null && Batch != null && clip.Intersects(dst)) {
					Rectangle visible = Rectangle.Intersect(clip, dst);
					// The source is the visible part in glyph coordinates. A glyph at X 95 that is
					// 10 wide, clipped at X 100, draws its source X 5..10 into screen X 100..105.
					Rectangle src = new Rectangle(visible.X - dst.X, visible.Y - dst.Y, visible.Width, visible.Height);
					Batch.Draw(texture, visible, src, color);
				}
				// The pen moves on even for clipped or textureless characters, so the characters
				// after them keep their places.
				pos.X += size.Width;
			}
			return pos;
		}
	}
}
