/*
 * Target that accepts dropped drag items, removes them, and reorders them.
 */
using Microsoft.Xna.Framework;

namespace net.zalsatia.gui.control {
	public interface IDropItem {
		void Drop(IDragItem item, Vector2 pos);

		void Remove(IDragItem item);

		void TopChange(IDragItem item);
	}
}
