/*
 * Works out nine source and destination rectangles for a skin part from three column and three row
 * measurements. It fills arrays supplied by the caller, which must hold at least nine entries
 * each, and sets position to the target's top-left corner.
 */
using Microsoft.Xna.Framework;

namespace net.zalsatia.gui.util {
	public static class Utility {
		/// <summary>
		/// スキンの部品を九つに分けて、描画先の矩形に割り当てる。
		/// outerは部品全体、innerはその中央部分（どちらもテクスチャ上の位置）。
		/// 四隅は元の大きさのまま、辺と中央は描画先の大きさに合わせて伸びる。
		/// src と dst には左上、上、右上、左、中央、右、左下、下、右下の順に入る。
		/// </summary>
		public static void SetRectangle(Rectangle inner, Rectangle outer, Rectangle rect,
				Rectangle[] src, Rectangle[] dst, ref Point position) {
			int[] srcX = { outer.X, inner.X, inner.Right };
			int[] srcY = { outer.Y, inner.Y, inner.Bottom };
			int[] srcW = { inner.X - outer.X, inner.Width, outer.Right - inner.Right };
			int[] srcH = { inner.Y - outer.Y, inner.Height, outer.Bottom - inner.Bottom };
			// The middle column gets whatever the corners leave and never goes below zero.
			// Dialog's part (outer 0,32,64,64 and inner 4,52,56,40) drawn into a 200 by 100 rect
			// gives widths 4, 192, 4 and heights 20, 76, 4. If the rect is narrower than the two
			// corners together, the corners keep their full size and reach past its right edge.
			int[] dstW = { srcW[0], System.Math.Max(0, rect.Width - srcW[0] - srcW[2]), srcW[2] };
			int[] dstH = { srcH[0], System.Math.Max(0, rect.Height - srcH[0] - srcH[2]), srcH[2] };
			int[] dstX = { rect.X, rect.X + dstW[0], rect.X + dstW[0] + dstW[1] };
			int[] dstY = { rect.Y, rect.Y + dstH[0], rect.Y + dstH[0] + dstH[1] };
			for (int row = 0; row < 3; row++) {
				for (int col = 0; col < 3; col++) {
					src[row * 3 + col] = new Rectangle(srcX[col], srcY[row], srcW[col], srcH[row]);
					dst[row * 3 + col] = new Rectangle(dstX[col], dstY[row], dstW[col], dstH[row]);
				}
			}
			position = new Point(rect.X, rect.Y);
		}
	}
}
