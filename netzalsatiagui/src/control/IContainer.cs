/*
 * Contract for controls that hold named child controls and can add or remove them.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace net.zalsatia.gui.control {
	public interface IContainer {
		Dictionary<string, Control> Controls { get; }
		void Add(Control control);
		void Remove(Control control);
		void Remove(string name);
	}
}
