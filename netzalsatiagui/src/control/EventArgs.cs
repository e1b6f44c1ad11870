/*
 * Event argument types for the gui library's controls and views. They carry pointer coordinates
 * for mouse events, a wheel amount with a flag that handlers set when one of them takes the wheel,
 * width and height changes for resizing, and an alpha value. The view namespace adds a string, a
 * key, a conversion text and a screen state. Every value is fixed in the constructor except
 * MouseWheelEventArgs.Exist, which is settable so a handler can pass a result back.
 */
using System;

namespace net.zalsatia.gui.control {
	/// <summary>
	/// Coordinates exactly as the raiser gives them; AbstractDragButton passes the MouseState X and
	/// Y.
	/// </summary>
	public class MouseEventArgs : EventArgs {
		private int x;
		private int y;

		public MouseEventArgs(int x, int y) {
			this.x = x;
			this.y = y;
		}

		public int X { get { return x; } }
		public int Y { get { return y; } }
	}

	public class MouseWheelEventArgs : EventArgs {
		private int value;

		public MouseWheelEventArgs(int value) {
			this.value = value;
		}

		/// <summary>ホイールの移動量。正なら奥へ回した。</summary>
		public int Value { get { return value; } }
		/// <summary>ホイールを処理したコントロールがあればtrue。</summary>
		public bool Exist { get; set; }
	}

	public class ResizeEventArgs : EventArgs {
		private int diffWidth;
		private int diffHeight;

		public ResizeEventArgs(int diffWidth, int diffHeight) {
			this.diffWidth	= diffWidth;
			this.diffHeight	= diffHeight;
		}

		public int DiffWidth { get { return diffWidth; } }
		public int DiffHeight { get { return diffHeight; } }
	}

	public class AlphaChangedEventArgs : EventArgs {
		private int alpha;

		public AlphaChangedEventArgs(int alpha) {
			this.alpha = alpha;
		}

		public int Alpha { get { return alpha; } }
	}
}

namespace net.zalsatia.gui.view {
	/// <summary>
	/// These four view types set their value once in the constructor, and the private setters keep
	/// it read-only for handlers.
	/// </summary>
	public class StringEventArgs : EventArgs {
		public StringEventArgs(string text) { Text = text; }
		public string Text { get; private set; }
	}

	public class KeyEventArgs : EventArgs {
		public KeyEventArgs(Microsoft.Xna.Framework.Input.Keys key) { Key = key; }
		public Microsoft.Xna.Framework.Input.Keys Key { get; private set; }
	}

	public class ConversionEventArgs : EventArgs {
		public ConversionEventArgs(string text) { Text = text; }
		public string Text { get; private set; }
	}

	public class ScreenStateEventArgs : EventArgs {
		public ScreenStateEventArgs(ScreenState state) { State = state; }
		public ScreenState State { get; private set; }
	}
}
