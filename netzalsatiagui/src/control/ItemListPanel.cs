/*
 * A panel that stacks item buttons vertically and accepts them as a drop target. Drop and Remove
 * only queue actions in pending, and the start of the next Update runs them. The control
 * collection therefore changes outside the button's drop handler. TopChange restacks the buttons
 * from the top with CONTROL_MARGIN gaps and then adjusts the panel height.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using net.zalsatia.gui.control.extends;

namespace net.zalsatia.gui.control {
	/// <summary>
	/// アイテムのボタンを縦に並べるパネル。アイテムを落とすとここに移る。
	/// 落とすのはボタンの更新中なので、移動は次の更新の初めに行う。
	/// </summary>
	public class ItemListPanel : ControlIconPanel, IDropItem {
		private const int CONTROL_MARGIN = 2;

		/// <summary>
		/// Work queued by Drop and Remove, run and emptied at the start of Update.
		/// </summary>
		private readonly List<Action> pending = new List<Action>();

		public ItemListPanel(string name, Rectangle rect)
			: base(name, rect, Microsoft.Xna.Framework.Graphics.Color.White, CONTROL_MARGIN) {
		}

		public override void Add(Entry entry) {
			ItemEntry item = entry as ItemEntry;
			// Entries that are not ItemEntry are passed to the base panel unchanged.
			if (item == null) {
				base.Add(entry);
				return;
			}
			// The button learns its container before it is wrapped, so a later drop can tell which
			// panel to take it from.
			item.Item.Contaner = this;
			Add(new ControlEntry(item.Item, item.Color));
		}

		public override void Update(GameTime gameTime, MouseState state, Point offset, Rectangle target) {
			// The queue is copied and cleared first, so an action queued by a running action waits
			// for the next Update.
			List<Action> actions = new List<Action>(pending);
			pending.Clear();
			foreach (Action action in actions) {
				action();
			}
			base.Update(gameTime, state, offset, target);
			// 外までドラッグしたボタンは並びの外にあっても、離すまで更新する。
			foreach (Control control in new List<Control>(controls.Values)) {
				ItemButton button = control as ItemButton;
				// Only the right and bottom edges are checked. Example: in a 160-wide panel, a
				// dragged button at X 170 is updated here.
				if (button != null && button.IsDraging && (button.X > Width || button.Y > Height)) {
					button.Update(gameTime, state, new Point(offset.X + X, offset.Y + Y), target);
				}
			}
		}

		public void Drop(IDragItem item, Vector2 pos) {
			ItemButton button = item as ItemButton;
			if (button == null) {
				return;
			}
			// Dropping a button on its own panel just restacks it; nothing is queued.
			if (button.Contaner == this) {
				TopChange(item);
				return;
			}
			// When this runs in the next Update, the old container queues its own Remove, and this
			// panel adds the button and becomes its Contaner.
			pending.Add(() => {
				if (button.Contaner != null) {
					button.Contaner.Remove(button);
				}
				Add(new ItemEntry(button, foreColor));
			});
		}

		public void Remove(IDragItem item) {
			pending.Add(() => {
				// Removal goes by the item's name, so nothing happens if the panel no longer holds
				// that name.
				if (controls.ContainsKey(item.Name)) {
					Control control = controls[item.Name];
					controls.Remove(item.Name);
					// Parent is cleared only when it still points to this panel, so any other
					// parent is left in place.
					if (control.Parent == this) {
						control.Parent = null;
					}
					TopChange(item);
					base.Remove(new ItemEntry(control as ItemButton, foreColor));
				}
			});
		}

		/// <summary>アイテムを上から詰めて並べ直す。</summary>
		public void TopChange(IDragItem item) {
			// Each control goes at x = margin and is stacked with a margin gap. Example: heights
			// 20 and 30 with margin 2 give y = 2 and y = 24.
			int y = controlMargin;
			foreach (Control control in controls.Values) {
				control.X = controlMargin;
				control.Y = y;
				y += control.Height + controlMargin;
			}
			ajustHeight();
		}
	}
}
