/*
 * Draws one string at the given position and sizes its single destination rectangle from
 * FontDraw's measurement of the text, both when built and whenever Text is set. Draw passes the
 * parent rectangle to FontDraw as the clip.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using net.zalsatia.gui.util;

namespace net.zalsatia.gui.control {
	/// <summary>
	/// 文字列を表示するだけのコントロール。
	/// </summary>
	public class Label : Control {
		protected string text;

		public Label(string name, string text, Point position, Color color) {
			this.name	= name;
			this.color	= color;
			this.text	= text;
			Size size	= FontDraw.GetSize(text);
			dstRect		= new Rectangle[] { new Rectangle(position.X, position.Y, size.Width, size.Height) };
			Initialize();
		}

		public string Text {
			get {
				return text;
			}
			set {
				text = value;
				Size size = FontDraw.GetSize(text);
				dstRect[0].Width = size.Width;
				dstRect[0].Height = size.Height;
				UpdateRectangle();
			}
		}

		public override void Draw(SpriteBatch batch, Rectangle parent, Point offset) {
			if (!visible) {
				return;
			}
			FontDraw.Draw(text, new Point(X + offset.X, Y + offset.Y), parent, color);
		}
	}
}
