/*
 * A dialog close button drawn from the default texture, using the static CLOSE_RELEASE and
 * CLOSE_PRESSED rectangles for its two states, which hides its parent control when the left button
 * is released over it.
 */
using Microsoft.Xna.Framework;
using net.zalsatia.gui.view;

namespace net.zalsatia.gui.control {
	/// <summary>
	/// ダイアログの閉じるボタン。離すと親のコントロールを隠す。
	/// </summary>
	public class CloseButton : AbstractButton {
		/// <summary>
		/// Read by each CloseButton constructor, which copies the release size into the hit area,
		/// so both need their values before the first button is built.
		/// </summary>
		internal static Rectangle CLOSE_RELEASE;
		internal static Rectangle CLOSE_PRESSED;

		public CloseButton(Point position) {
			name	= "close00001";
			texture	= ViewManager.DEFAULT_TEXTURE;
			release	= new Rectangle[] { CLOSE_RELEASE };
			pressed	= new Rectangle[] { CLOSE_PRESSED };
			dstRect	= new Rectangle[] { new Rectangle(position.X, position.Y, CLOSE_RELEASE.Width, CLOSE_RELEASE.Height) };
			srcRect	= release;
			Initialize();
		}

		protected override void mouseLeftUp(object sender, MouseEventArgs e) {
			// A close button with no parent does nothing when released.
			if (parent != null) {
				parent.Visible = false;
			}
		}
	}
}
