/*
 * Lifecycle and visibility states a screen can be in.
 */
using Microsoft.Xna.Framework;

namespace net.zalsatia.gui.view {
	public enum ScreenState {
		Entry,
		Active,
		Exiting,
		Exit,
		Locking,
		Lock,
		Foward,
		Hidden
	}
}
