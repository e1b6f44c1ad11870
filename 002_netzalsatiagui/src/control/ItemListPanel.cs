using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using net.zalsatia.gui.control.extends;

namespace net.zalsatia.gui.control {
	/// <summary>
	/// アイテムのボタンを縦に並べるパネル。アイテムを落とすとここに移る。
	/// </summary>
	public class ItemListPanel : ControlIconPanel, IDropItem {
		private const int CONTROL_MARGIN = 2;

		public ItemListPanel(string name, Rectangle rect)
			: base(name, rect, Microsoft.Xna.Framework.Graphics.Color.White, CONTROL_MARGIN) {
		}

		public override void Add(Entry entry) {
			ItemEntry item = entry as ItemEntry;
			if (item == null) {
				base.Add(entry);
				return;
			}
			item.Item.Contaner = this;
			Add(new ControlEntry(item.Item, item.Color));
		}

		public void Drop(IDragItem item, Vector2 pos) {
			ItemButton button = item as ItemButton;
			if (button == null) {
				return;
			}
			if (button.Contaner != null && button.Contaner != this) {
				button.Contaner.Remove(button);
			}
			Add(new ItemEntry(button, foreColor));
		}

		public void Remove(IDragItem item) {
			if (controls.ContainsKey(item.Name)) {
				Control control = controls[item.Name];
				controls.Remove(item.Name);
				control.Parent = null;
				Relayout();
				base.Remove(new ItemEntry(control as ItemButton, foreColor));
			}
		}

		public void TopChange(IDragItem item) {
			Relayout();
		}

		/// <summary>アイテムを上から詰めて並べ直す。</summary>
		private void Relayout() {
			List<Control> list = controls.Values.ToList();
			controls.Clear();
			foreach (Control control in list) {
				control.Y = getControlsHeight();
				control.X = controlMargin;
				controls.Add(control.Name, control);
			}
			ajustHeight();
		}
	}
}
