/*
 * Builds the concrete nine-piece dialog. The constructor cuts the given rect into nine source and
 * destination pieces using the static INNER and OUTER rectangles and derives the margin from
 * pieces 0 and 8. It then calls Initialize, which runs the base setup and creates the four edge
 * drag buttons and the close button, placed and sized from those pieces. On resize the pieces are
 * recomputed before the base handler reads them, and Draw adds the title and close button after
 * the base drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using net.zalsatia.gui.util;
using net.zalsatia.gui.view;
using System.Collections.Generic;

namespace net.zalsatia.gui.control {
    /// <summary>
    /// 矩形ダイアログ
    /// </summary>
    public class Dialog : AbstractDialog {
		
		/// <summary>外枠の大きさ指定</summary>
		internal static Rectangle OUTER;

		/// <summary>内枠の大きさ指定</summary>
		internal static Rectangle INNER;
		
		/// <summary>初期化済みかどうか</summary>
		private bool initialized;

		/// <summary>コンストラクタでコントロールを初期化する</summary>
		/// <param name="name">名前</param>
		/// <param name="text">テキスト</param>
		/// <param name="foreColor">文字色</param>
		/// <param name="rect">表示領域</param>
		public Dialog(string name, string text, Color foreColor, Rectangle rect) {

			this.name		= name;

			texture			= ViewManager.DEFAULT_TEXTURE;
			controls		= new Dictionary<string ,Control>();
			// The title label sits at (5, 3) relative to the dialog.
			lblTitle		= new Label("title00001", text, new Point(5, 3), foreColor);

			// 矩形分割用
			srcRect = new Rectangle[9];
			dstRect = new Rectangle[9];
			// Fills the nine-entry srcRect and dstRect and writes dst through ref. The margin and
			// button layout below read these pieces, so this must run first.
			Utility.SetRectangle(
				INNER,
				OUTER,
				rect,
				this.srcRect,
				this.dstRect,
				ref dst
			);

			// ダイアログ用マージン
			this.Margin = new Margin(dstRect[0].Height, dstRect[0].Width, dstRect[8].Width, dstRect[8].Height);

			// Initialize runs here, so the five buttons exist as soon as the constructor returns.
			Initialize();
		}


		/// <summary>コントロールを初期化する</summary>
		public override void Initialize() {

			// Base setup subscribes the resize, alpha and wheel handlers and sets the size limits;
			// the guard below keeps the buttons from being recreated on later calls.
			base.Initialize();

			if (!initialized) {

				initialized = true;

				//上部ドラッグバー
				this.btnTop = new DragButton(
					"dialogTop00001",
					"",
					new Rectangle(0, 0, Rectangle.Width, dstRect[1].Height)
				);
				// Only the top button gets a drop handler, which ends snapping.
				btnTop.MouseLeftDown	+= new MouseEventHandler(top_MouseLeftDown);
				btnTop.MouseDrag		+= new MouseEventHandler(top_MouseDrag);
				btnTop.MouseDrop		+= this.top_MouseDrop;
				btnTop.Parent			= this;


				// 左部ドラッグバー
				Rectangle rect = new Rectangle(
					0, dstRect[0].Height,
					dstRect[3].Width, 
					dstRect[3].Height
				);
				// The left bar starts below piece 0 and has the size of piece 3.
				btnLeft = new DragButton(
					"dialogLeft00001",
					"",
					rect
				);
				btnLeft.MouseLeftDown	+= new MouseEventHandler(left_MouseLeftDown);
				btnLeft.MouseDrag		+= new MouseEventHandler(left_MouseDrag);
				btnLeft.Parent			= this;


				// 右部ドラッグバー
				rect = new Rectangle(
					dstRect[3].Width + dstRect[4].Width,
					dstRect[2].Height,
					dstRect[5].Width, 
					dstRect[5].Height
				);
				// The right bar starts after the widths of pieces 3 and 4; the bottom bar below
				// starts after the heights of pieces 1 and 4 and spans the full width.
				btnRight = new DragButton(
					"dialogRight00001",
					"",
					rect
				);
				btnRight.MouseLeftDown	+= new MouseEventHandler(right_MouseLeftDown);
				btnRight.MouseDrag		+= new MouseEventHandler(right_MouseDrag);
				btnRight.Parent			= this;

				// 下部ドラッグバー
								rect = new Rectangle(
									0,
									dstRect[1].Height + dstRect[4].Height,
									Width,
									dstRect[7].Height
								);
				btnBottom = new DragButton(
					"dialogBottom00001",
					"",
					rect
				);
				btnBottom.MouseLeftDown	+= new MouseEventHandler(bottom_MouseLeftDown);
				btnBottom.MouseDrag		+= new MouseEventHandler(bottom_MouseDrag);
				btnBottom.Parent		= this;

				//閉じるボタン
				this.btnClose = new CloseButton(new Point(Width - 20, 0));
				// The close button is placed at Width - 20, the same offset the resized handler
				// uses.
				this.btnClose.Parent = this;
			}


		}

		/// <summary>座標を調整する</summary>
		/// <param name="sender">イベント送信者</param>
		/// <param name="e">イベント引数</param>
		protected override void resized(object sender, ResizeEventArgs e) {

			// リサイズ
			Utility.SetRectangle(
				INNER,
				OUTER, 
				rectangle,
				this.srcRect,
				this.dstRect,
				ref this.dst
			);

			// Pieces are recomputed first because these positions and base.resized read dstRect.
			btnBottom.Y		= dstRect[1].Height + dstRect[4].Height;
			btnRight.X		= dstRect[3].Width  + dstRect[4].Width;

			base.resized(sender, e);
		}


		/// <summary>
		/// コントロールを描画します。
		/// </summary>
		/// <param name="batch">スプライトバッチ</param>
		/// <param name="parent">親要素の描画領域</param>
		/// <param name="offset">親要素の現在位置</param>
		public override void Draw(SpriteBatch batch, Rectangle parent, Point offset) {
			
			base.Draw(batch, parent, offset);
			
			// The title and close button are drawn after the base drawing, from the dialog's
			// absolute origin.
			offset.X += X;
			offset.Y += Y;

			// 文字を描画
			if (lblTitle.Enable && lblTitle.Visible) {
				lblTitle.Draw(batch, parent, offset);
			}

			//更新
			if (btnClose.Enable && btnClose.Visible) {
				btnClose.Draw(batch, parent, offset);
			}
		}
	}
}
