/*
 * A draggable text button that stands for one item. Its size is the measured text plus PADDING on
 * each side, and its nine-part frame comes from the Button inner and outer rectangles. A press
 * records where the pointer grabbed the button, and each drag frame moves the button so that spot
 * stays under the pointer. On drop it searches the form's controls for the deepest IDropItem under
 * the pointer: a different container receives Drop, and otherwise the current container restacks
 * its items with TopChange.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using net.zalsatia.gui.util;
using net.zalsatia.gui.view;

namespace net.zalsatia.gui.control {
	/// <summary>
	/// ドラッグしてほかのIDropItemに移せるアイテムのボタン。
	/// 落とした先にIDropItemがなければ元の場所に戻る。
	/// </summary>
	public class ItemButton : AbstractDragButton, IDragItem {
		/// <summary>
		/// Gap between the text and each edge of the button; a 40×12 text makes a 48×20 button.
		/// </summary>
		private const int PADDING = 4;

		/// <summary>
		/// Panel that currently holds this button; ItemListPanel sets it when the button is added.
		/// </summary>
		private IDropItem contaner;
		/// <summary>
		/// Pointer offset from the button's top-left at the press. Example: a press at (105,42) on
		/// a button at (100,40) stores (5,2), and a drag to (200,90) then moves the button to
		/// (195,88).
		/// </summary>
		private Point grab;
		private Point dst;

		public ItemButton(string name, string text) {
			this.name	= name;
			this.text	= text;
			texture		= ViewManager.DEFAULT_TEXTURE;
			Size size	= FontDraw.GetSize(text);
			Rectangle rect = new Rectangle(0, 0, size.Width + PADDING * 2, size.Height + PADDING * 2);
			release		= new Rectangle[9];
			pressed		= new Rectangle[9];
			dstRect		= new Rectangle[9];
			// Called twice with the same dstRect: once to fill the released source rectangles and
			// once to fill the pressed ones.
			Utility.SetRectangle(Button.INNER_RELEASE, Button.OUTER_RELEASE, rect, release, dstRect, ref dst);
			Utility.SetRectangle(Button.INNER_PRESSED, Button.OUTER_PRESSED, rect, pressed, dstRect, ref dst);
			srcRect		= release;
			Initialize();
			// MouseDrag depends on grab, which is set here by MouseLeftDown before any drag frame.
			MouseLeftDown	+= (sender, e) => grab = new Point(e.X - X, e.Y - Y);
			MouseDrag		+= (sender, e) => Position = new Point(e.X - grab.X, e.Y - grab.Y);
			MouseDrop		+= itemButton_MouseDrop;
		}

		public IDropItem Contaner {
			get { return contaner; }
			set { contaner = value; }
		}

		public override void Draw(SpriteBatch batch, Rectangle parent, Point offset) {
			if (draging) {
				// While the button is dragged, it is drawn against the whole view area instead of
				// the parent's rectangle, so it can show outside its panel.
				parent = Form.ViewManager.ViewArea;
			}
			base.Draw(batch, parent, offset);
			if (visible) {
				FontDraw.Draw(text, new Point(X + offset.X + PADDING, Y + offset.Y + PADDING), parent, Color.Black);
			}
		}

		private void itemButton_MouseDrop(object sender, MouseEventArgs e) {
			IDropItem target = FindDropItem(Form.Controls, Point.Zero, new Point(e.X, e.Y));
			// Dropping on the panel it already belongs to, or where no IDropItem is found, only
			// restacks the current panel, which puts the button back in line.
			if (target != null && target != contaner) {
				target.Drop(this, new Vector2(e.X, e.Y));
			} else if (contaner != null) {
				contaner.TopChange(this);
			}
		}

		/// <summary>
		/// 画面上の点にある一番奥のIDropItemを探す。子の位置は親の位置（ダイアログなら余白も）からの相対。
		/// </summary>
		private IDropItem FindDropItem(System.Collections.Generic.IEnumerable<Control> list, Point offset, Point point) {
			// Siblings are walked in order and children are searched recursively, so a later
			// sibling or a nested target replaces an earlier find; the button itself and hidden
			// controls are skipped. Example: a panel at (10,20) inside a dialog at (100,50) with
			// left margin 4 and top margin 24 is tested at (114,94).
			IDropItem found = null;
			foreach (Control control in list) {
				if (control == this || !control.Visible) {
					continue;
				}
				Rectangle rect = control.Rectangle;
				rect.Offset(offset);
				if (!rect.Contains(point)) {
					continue;
				}
				if (control is IDropItem) {
					found = control as IDropItem;
				}
				if (control.Controls != null) {
					Point child = new Point(offset.X + control.X, offset.Y + control.Y);
					// Children of a dialog are placed inside its margin, so the margin is added to
					// their offset.
					if (control is AbstractDialog) {
						child.X += control.Margin.Left;
						child.Y += control.Margin.Top;
					}
					IDropItem inner = FindDropItem(control.Controls.Values, child, point);
					if (inner != null) {
						found = inner;
					}
				}
			}
			return found;
		}
	}
}
