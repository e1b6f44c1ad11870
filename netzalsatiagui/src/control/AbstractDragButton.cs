/*
 * Adds dragging to the library's buttons. After the base Update, each frame in which the left
 * button stays down on a pressed, active button sets draging, marks the form as dragging and
 * raises MouseDrag with the pointer position. The first frame with the button released during a
 * drag clears draging and press and raises MouseDrop. DragButton is an invisible area of this
 * kind, built from a single destination rectangle and empty source rectangles.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace net.zalsatia.gui.control {
	/// <summary>
	/// 押したまま動かすとMouseDrag、離すとMouseDropを起こすボタン。
	/// ドラッグ中はポインタがボタンから外れても続く。
	/// </summary>
	public abstract class AbstractDragButton : AbstractButton {
		/// <summary>
		/// True from the first drag frame until the release. ItemButton.Draw reads this field, and
		/// ItemListPanel reads it through IsDraging.
		/// </summary>
		protected bool draging;

		internal bool IsDraging { get { return draging; } }

		public event MouseEventHandler MouseDrag;
		public event MouseEventHandler MouseDrop;

		public override void Update(GameTime gameTime, MouseState state, Point offset, Rectangle target) {
			base.Update(gameTime, state, offset, target);
			// A disabled or hidden button neither starts nor ends a drag, so draging keeps
			// whatever value it had.
			if (!enable || !visible) {
				return;
			}
			if (state.LeftButton == ButtonState.Pressed && press && IsActive) {
				// 押した位置はMouseLeftDownで前のフレームに記録されているので、ここで動かす。
				draging = true;
				form.IsMouseDragging = true;
				if (MouseDrag != null) {
					MouseDrag(this, new MouseEventArgs(state.X, state.Y));
				}
			} else if (draging && state.LeftButton == ButtonState.Released) {
				draging = false;
				press = false;
				if (MouseDrop != null) {
					MouseDrop(this, new MouseEventArgs(state.X, state.Y));
				}
			}
		}

		protected override void Button_MouseLeave(object sender, MouseEventArgs e) {
			// The base leave handling is skipped during a drag, so moving the pointer off the
			// button does not interrupt it.
			if (!draging) {
				base.Button_MouseLeave(sender, e);
			}
		}
	}

	/// <summary>
	/// 描画しないドラッグ用の領域。ダイアログの移動と大きさの変更に使う。
	/// </summary>
	public class DragButton : AbstractDragButton {
		public DragButton(string name, string text, Rectangle rect) {
			this.name	= name;
			this.text	= text;
			// The release and pressed arrays are empty, and srcRect points at the empty release
			// array, so only dstRect gives this area its size.
			release		= new Rectangle[0];
			pressed		= new Rectangle[0];
			dstRect		= new Rectangle[] { rect };
			srcRect		= release;
			Initialize();
		}
	}
}
