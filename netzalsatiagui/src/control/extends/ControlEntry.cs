/*
 * An Entry that wraps a Control, taking its name from that control.
 */
using Microsoft.Xna.Framework.Graphics;

namespace net.zalsatia.gui.control.extends {
	public class ControlEntry : Entry {
		private Control control;

		/// <summary>
		/// Leaves control null until EntryControl is set.
		/// </summary>
		public ControlEntry() {
		}

		public ControlEntry(Control control, Color color)
			: base(control.Name, color) {
			this.control = control;
		}

		public Control EntryControl {
			get {
				return control;
			}
			set {
				control = value;
			}
		}
	}
}
