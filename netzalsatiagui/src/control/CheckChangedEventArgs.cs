/*
 * Carries the new checked state of a control, passed to CheckChangedEventHandler listeners.
 */
using System;

namespace net.zalsatia.gui.control {
	public class CheckChangedEventArgs : EventArgs {
		private bool check;

		public CheckChangedEventArgs(bool check) {
			this.check = check;
		}

		public bool Check {
			get {
				return check;
			}
		}
	}
}
