/*
 * Layout modes a panel can use: icons, list or flow.
 */
using Microsoft.Xna.Framework;

namespace net.zalsatia.gui.control.extends {
	public enum PanelLayout {
		IconLayout,
		ListLayout,
		FlowLayout
	}
}
