/*
 * A named component that can be enabled and is updated each frame with the ViewManager.
 */
using Microsoft.Xna.Framework;
using net.zalsatia.gui.view;

namespace net.zalsatia.gui.util {
	public interface IEmulator {
		string Name { get; }
		bool IsEnable { get; set; }

		void update(GameTime gameTime, ViewManager viewManager);
	}
}
