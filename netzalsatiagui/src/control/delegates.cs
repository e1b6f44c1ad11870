/*
 * Event handler signatures for the GUI controls, each pairing a sender with its own event-argument
 * type for alpha, check, entry, mouse, wheel and resize events.
 */
using Microsoft.Xna.Framework;

namespace net.zalsatia.gui.control {
	public delegate void AlphaChangedEventHandler(object sender, AlphaChangedEventArgs e);
	public delegate void CheckChangedEventHandler(object sender, CheckChangedEventArgs e);
	public delegate void EntryEventHandler(object sender, EntryEventArgs e);
	public delegate void MouseEventHandler(object sender, MouseEventArgs e);
	public delegate void MouseWheelEventHandler(object sender, MouseWheelEventArgs e);
	public delegate void ResizeEventHandler(object sender, ResizeEventArgs e);
}

namespace net.zalsatia.gui.view {
	/// <summary>
	/// Handler signatures in the view namespace for text input, keys, conversions and screen state
	/// changes.
	/// </summary>
	public delegate void InputEventHandler(object sender, StringEventArgs e);
	public delegate void KeyEventHandler(object sender, KeyEventArgs e);
	public delegate void ConvertEventHandler(object sender, ConversionEventArgs e);
	public delegate void ScreenStateEventHandler(object sender, ScreenStateEventArgs e);
}
