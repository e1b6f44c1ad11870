/*
 * An invisible control covering a rectangle that forwards every drop, removal and reorder call to
 * another IDropItem, so a region can accept drags on behalf of that target.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace net.zalsatia.gui.control {
	public class ItemDropArea : Control, IDropItem {
		protected IDropItem target;

		public ItemDropArea(string name, Rectangle rect, IDropItem target) {
			this.name = name;
			this.target = target;

			dstRect = new Rectangle[] { rect };

			Initialize();
		}

		/// <summary>
		/// Draws nothing, so the area is only a hit region.
		/// </summary>
		public override void Draw(SpriteBatch batch, Rectangle parent, Point offset) {
		}

		public void Drop(IDragItem item, Vector2 pos) {
			target.Drop(item, pos);
		}

		public void Remove(IDragItem item) {
			target.Remove(item);
		}

		public void TopChange(IDragItem item) {
			target.TopChange(item);
		}
	}
}
