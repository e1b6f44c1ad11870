/*
 * Holds four read-only inner gaps of a control, set only by the constructor, so a default Margin
 * has all four at zero. Width and Height add opposite sides: left 4 and right 6 give Width 10.
 */
namespace net.zalsatia.gui.control {
	/// <summary>
	/// コントロールの内側の余白。
	/// </summary>
	public struct Margin {
		private int top;
		private int left;
		private int right;
		private int bottom;

		public Margin(int top, int left, int right, int bottom) {
			this.top	= top;
			this.left	= left;
			this.right	= right;
			this.bottom	= bottom;
		}

		public int Top { get { return top; } }
		public int Left { get { return left; } }
		public int Right { get { return right; } }
		public int Bottom { get { return bottom; } }
		/// <summary>左右の余白の合計。</summary>
		public int Width { get { return left + right; } }
		/// <summary>上下の余白の合計。</summary>
		public int Height { get { return top + bottom; } }
	}
}
