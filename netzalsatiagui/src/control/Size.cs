/*
 * A mutable width and height pair; FontDraw grows its fields in place while measuring.
 */
namespace net.zalsatia.gui.control {
	/// <summary>
	/// 幅と高さ。
	/// </summary>
	public struct Size {
		public int Width;
		public int Height;

		public Size(int width, int height) {
			Width	= width;
			Height	= height;
		}
	}
}
