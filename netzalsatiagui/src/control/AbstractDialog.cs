/*
 * Implements a movable, resizable dialog base that owns four edge drag buttons and a close button,
 * whose mouse events drive the handlers here: the top button moves the dialog, and the left, right
 * and bottom buttons resize it. Update passes mouse state to child controls inside the margin and
 * to the enabled edge buttons. While a top drag is active, it then snaps the dialog to nearby
 * visible dialogs and to the view edges. The Resized event passes size changes on to the edge
 * buttons and anchored children, and AlphaChanged passes transparency on to children. Every
 * property that touches the five buttons needs a subclass to have created them first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using net.zalsatia.gui.view;

namespace net.zalsatia.gui.control {

	/// <summary>
	/// 矩形ダイアログ基底クラス
	/// </summary>
	public abstract class AbstractDialog : Control, IContainer {

		/// <summary>クローズボタン</summary>
		protected AbstractButton btnClose;

		/// <summary>上部ドラッグボタン</summary>
		protected AbstractDragButton btnTop;

		/// <summary>左部ドラッグボタン</summary>
		protected AbstractDragButton btnLeft;

		/// <summary>右部ドラッグボタン</summary>
		protected AbstractDragButton btnRight;

		/// <summary>下部ドラッグボタン</summary>
		protected AbstractDragButton btnBottom;

		/// <summary>オフセット</summary>
		protected Point offset = new Point();

		/// <summary>ドラッグされた座標</summary>
		protected Point dragPos = new Point();

		/// <summary>リサイズ時の値</summary>
		protected int resizeValue;

		/// <summary>タイトル文字表示座標</summary>
		protected Point dst = new Point();

		/// <summary>タイトルラベル</summary>
		protected Label		lblTitle;

		/// <summary>垂直方向のサイズ変更を有効にする</summary>
		protected bool verticalResize = true;

		/// <summary>ドラッグ中</summary>
		protected bool draging;

		/// <summary>初期化済みかどうか</summary>
		private bool initialized;

		/// <summary>Formを取得または設定しします。</summary>
		public override BasicForm Form {
			get {
				return form;
			}
			set {
				// Hands the same form to all five edge and close buttons, so it only works once a
				// subclass has created them.
				base.Form = value;
				btnTop.Form = value;
				btnLeft.Form = value;
				btnRight.Form = value;
				btnBottom.Form = value;
				btnClose.Form = value;
			}
		}

		/// <summary>表示テキストを取得または設定します。</summary>
		public string Text {
			set {
				lblTitle.Text = value;
			}
			get {
				return lblTitle.Text;
			}
		}

		/// <summary>透過率を取得または設定します。</summary>
		public override int Alpha {
			set {
				// Passes the value read back from Alpha, not the raw argument, to the close button
				// and title; the edge buttons are left alone.
				base.Alpha = value;
				btnClose.Alpha = Alpha;
				lblTitle.Alpha = Alpha;
			}
		}

		/// <summary>表示または非表示を取得または設定します。</summary>
		public override bool Visible {
			set {
				// Only the close button and title follow visibility; the edge buttons keep their
				// own state.
				base.Visible = value;
				this.btnClose.Visible = value;
				this.lblTitle.Visible = value;
			}
		}

		/// <summary>可動可否を取得または設定します。</summary>
		public bool EnableMove {
			get {
				// Moving is on exactly when the top drag button is enabled, because Update skips
				// disabled edge buttons.
				return this.btnTop.Enable;
			}
			set {
				btnTop.Enable = value;
			}
		}

		/// <summary>破棄可否を取得または設定します。</summary>
		public bool EnableClose {
			get {
				return btnClose.Enable;
			}
			set {
				btnClose.Enable = value;
			}
		}

		/// <summary>水平方向の変更可否を取得または設定します。</summary>
		public bool HorizontalResize {
			get {
				// Reads only the left button; the setter keeps left and right in step, so they
				// agree unless one is changed directly.
				return this.btnLeft.Enable;
			}
			set {
				btnLeft.Enable = value;
				btnRight.Enable = value;
			}
		}

		/// <summary>垂直方向の変更可否を取得または設定します。</summary>
		public bool VerticalResize {
			get {
				return btnBottom.Enable;
			}
			set {
				btnBottom.Enable = value;
			}
		}

		/// <summary>閉じるボタンが押された時に発生するイベントの参照を設定します。</summary>
		public MouseEventHandler Close {
			set {
				// Each assignment adds another handler to the close button's left-up event;
				// earlier handlers are not removed.
				btnClose.MouseLeftUp += value;
			}
		}

		/// <summary>コントロールを初期化します。</summary>
		public override void Initialize() {
			// 初期ウィンドウサイズ
			base.Initialize();

			// base.Initialize runs on every call, but the subscriptions and limits below happen
			// once, so repeated calls add no duplicate handlers.
			if (initialized) {
				return;
			}

			Resized		+= resized;
			AlphaChanged+= alphaChanged;
			MouseWheel	+= Dialog_MouseWheel;

			initialized = true;
			// Size limits used by the resize handlers: width 100 to 400, height 100 to 300. They
			// are set only on the first call, so limits changed later are kept.
			MinimumWidth	= 100;
			MinimumHeight	= 100;
			MaximumWidth	= 400;
			MaximumHeight	= 300;
		}


		/// <summary>コントロールを更新します。</summary>
		/// <param name="gameTime">ゲームの時間情報(deltaTime)</param>
		/// <param name="state">マウス状態</param>
		/// <param name="offset">親要素の現在位置</param>
		/// <param name="target">描画可能矩形</param>
		public override void Update(GameTime gameTime, Microsoft.Xna.Framework.Input.MouseState state, Point offset, Rectangle target) {

			base.Update(gameTime, state, offset, target);

			// Keeps the parent's offset for the drag handlers, which use it to turn screen mouse
			// positions back into parent coordinates.
			this.offset = offset;

			// 左上座標取得
			offset.X += X;
			offset.Y += Y;

			// Children are laid out inside the margin: pt is the dialog's absolute top-left plus
			// Margin.Left and Margin.Top.
			Point pt = new Point(
				offset.X + Margin.Left, 
				offset.Y + Margin.Top
			);

			Rectangle rt = rectangle;
			rt.X = pt.X;
			rt.Y = pt.Y;
			// The child area shrinks by the margin and is then trimmed so it does not run past the
			// parent's target on the right or bottom. For example, a right edge of 520 against a
			// target right of 500 loses 20 px of width. The left and top are not trimmed.
			rt.Width	-= this.Margin.Width;
			rt.Height	-= this.Margin.Height;

			int diff;
			if (rt.Right > target.Right) {
				diff = rt.Right - target.Right;
				rt.Width -= diff;
			}

			int diffHeight;
			if (rt.Bottom > target.Bottom) {
				diffHeight = rt.Bottom - target.Bottom;
				rt.Height -= diffHeight;
			}

			// 順次更新
			foreach ( Control ctrl in controls.Values ) {
				// A child added before the dialog had a form picks it up here on its first update.
				if (ctrl.Form == null) {
					ctrl.Form = this.Form;
				}
				ctrl.Update(gameTime, state, pt, rt);
			}

			//更新
			if (btnTop.Enable) {
				// Edge and close buttons get the dialog origin without the margin and the whole
				// dialog rectangle, so they sit on the frame rather than inside it.
				btnTop.Update(gameTime, state, offset, this.rectangle);
			}
			if (btnLeft.Enable) {
				btnLeft.Update(gameTime, state, offset, this.rectangle);
			}
			if (btnRight.Enable) {
				btnRight.Update(gameTime, state, offset, rectangle);
			}
			if (btnBottom.Enable) {
				btnBottom.Update(gameTime, state, offset, rectangle);
			}
			if (this.btnClose.Enable) {
				btnClose.Update(gameTime, state, offset, rectangle);
			}


			// ドラッグ中
			if (draging) {

				// ビューコントロール取得
				foreach (Control ctrl in this.Form.Controls) {

					// While a top drag is active, every visible dialog in the form, this one
					// included, is checked for magnetic snapping.
					if (ctrl.Visible) {

						// This search box is the dialog grown by ViewManager.Adsorption on every
						// side; only dialogs intersecting it are snap candidates.
						Rectangle temp = new Rectangle(
							this.rectangle.X		- ViewManager.Adsorption,
							this.rectangle.Y		- ViewManager.Adsorption,
							this.rectangle.Width	+ ViewManager.Adsorption * 2,
							this.rectangle.Height	+ ViewManager.Adsorption * 2
						);

						if (ctrl is AbstractDialog) {
							if (ctrl.Rectangle.Intersects(temp)) {

								// In an edge-to-edge snap, another dialog's right edge within
								// Adsorption of this left edge pulls this dialog against it, and
								// the same holds for the other three opposite-edge pairs. For
								// example, Adsorption 10, other right 195 and this left 200 give
								// diff -5, so X moves 5 px left.
								if (ctrl.Rectangle.Right < this.rectangle.Left + ViewManager.Adsorption &&
									ctrl.Rectangle.Right > this.rectangle.Left - ViewManager.Adsorption) {
									diff = ctrl.Rectangle.Right - this.rectangle.Left;
									this.X += diff;
								}

								if (ctrl.Rectangle.Left < this.rectangle.Right + ViewManager.Adsorption &&
									ctrl.Rectangle.Left > this.rectangle.Right - ViewManager.Adsorption) {
									diff = ctrl.Rectangle.Left - this.rectangle.Right;
									this.X += diff;
								}

								if (ctrl.Rectangle.Bottom < this.rectangle.Top + ViewManager.Adsorption &&
									ctrl.Rectangle.Bottom > this.rectangle.Top - ViewManager.Adsorption) {
									diff = ctrl.Rectangle.Bottom - this.rectangle.Top;
									this.Y += diff;
								}

								if (ctrl.Rectangle.Top < this.rectangle.Bottom + ViewManager.Adsorption &&
									ctrl.Rectangle.Top > this.rectangle.Bottom - ViewManager.Adsorption) {
									diff = ctrl.Rectangle.Top - this.rectangle.Bottom;
									this.Y += diff;
								}

                                //左上
                                if (ctrl.Rectangle.Top < this.rectangle.Top + ViewManager.Adsorption && 
									ctrl.Rectangle.Top > this.rectangle.Top -ViewManager.Adsorption) {
									// These are alignment snaps: matching edges (top to top,
									// bottom to bottom, left to left, right to right) within
									// Adsorption are lined up.
									diff = ctrl.Rectangle.Top - this.rectangle.Top;
									this.Y += diff;
                                }

                                //左下
                                if (ctrl.Rectangle.Bottom < this.rectangle.Bottom + ViewManager.Adsorption && 
									ctrl.Rectangle.Bottom > this.rectangle.Bottom - ViewManager.Adsorption) {
									diff = ctrl.Rectangle.Bottom - this.rectangle.Bottom;
									this.Y += diff;
								}

								if (ctrl.Rectangle.Left < this.rectangle.Left + ViewManager.Adsorption &&
									ctrl.Rectangle.Left > this.rectangle.Left - ViewManager.Adsorption) {
									diff = ctrl.Rectangle.Left - this.rectangle.Left;
									this.X += diff;
								}

								if (ctrl.Rectangle.Right < this.rectangle.Right + ViewManager.Adsorption &&
									ctrl.Rectangle.Right > this.rectangle.Right - ViewManager.Adsorption) {
									diff = ctrl.Rectangle.Right - this.rectangle.Right;
									this.X += diff;
								}
							}
						}//End if(ctrl is AbstractDialog)
					}//End if visible
				}//End foreach control


				// top マージン考慮
				if (this.rectangle.Bottom > ViewManager.ViewHeight - ViewManager.Adsorption - ViewManager.AdsorptionOffsetBottom) {
					// Once the bottom enters the Adsorption band above ViewHeight -
					// AdsorptionOffsetBottom, the dialog moves so its bottom lies on that line,
					// pulled down as well as pushed up. For example, ViewHeight 600, Adsorption
					// 10, offset 20 and bottom 575 give diff -5, so Y grows by 5.
					diff = this.rectangle.Bottom - ViewManager.ViewHeight + ViewManager.AdsorptionOffsetBottom;
					this.Y -= diff;
				}

				if (this.Y < ViewManager.Adsorption + ViewManager.AdsorptionOffsetTop) {
					// Near or above the top band, Y is set to AdsorptionOffsetTop, so the dialog
					// cannot go above that line.
					this.Y = ViewManager.AdsorptionOffsetTop;
				}

				if (this.rectangle.Right > ViewManager.ViewWidth - ViewManager.Adsorption) {
					// A right edge near or past ViewWidth is aligned to ViewWidth, and a left edge
					// within Adsorption of 0 goes to 0.
					diff = this.rectangle.Right - ViewManager.ViewWidth;
					this.X -= diff;
				}

				if (this.rectangle.Left < ViewManager.Adsorption) {
					this.X = 0;
				}
			}// End if draging

		}


		/// <summary>
		/// コントロールを最前面に追加します。
		/// </summary>
		/// <param name="control">コントロール</param>
		public virtual void Add(Control control) {

			// ダイアログは追加しない
			if (control is AbstractDialog) return;

			// Dialogs are refused without notice. The child takes this dialog's form, parent and
			// alpha and is keyed by Name. With the Dictionary that Dialog creates, a duplicate
			// name throws ArgumentException.
			control.Form = Form;
			control.Parent = this;
			control.Alpha = this.Alpha;
			controls.Add(control.Name, control);
		}

		/// <summary>
		/// コントロールを削除します。
		/// </summary>
		/// <param name="control">コントロール</param>
		public virtual void Remove(Control control) {
			// Parent is cleared even when no child with that name is stored.
			control.Parent = null;
			if (controls.ContainsKey(control.Name)) {
				controls.Remove(control.Name);
			}
		}

		/// <summary>
		/// コントロールを削除します。
		/// </summary>
		/// <param name="name">コントロールの名前</param>
		public virtual void Remove(string name) {
			if (controls.ContainsKey(name)) {
				// Only a stored name is handled; an unknown name does nothing.
				controls[name].Parent = null;
				controls.Remove(name);
			}
		}


		/// <summary>座標を調整する</summary>
		/// <param name="sender">イベント送信者</param>
		/// <param name="e">イベント引数</param>
		protected void top_MouseLeftDown(object sender, MouseEventArgs e) {
			// Store where the grab point sits inside the dialog, so the dialog does not jump to
			// the cursor when the drag starts. The parent's offset is taken off, as the drag does.
			dragPos.X = e.X - X - offset.X;
			dragPos.Y = e.Y - Y - offset.Y;
		}


		/// <summary>座標を調整する</summary>
		/// <param name="sender">イベント送信者</param>
		/// <param name="e">イベント引数</param>
		protected void top_MouseDrag(object sender, MouseEventArgs e) {

			// Moves the dialog so the grab point stays under the cursor. For example, offset 0, X
			// 50 and a press at 70 give dragPos 20, and dragging to 100 puts X at 80. Setting
			// draging here turns on snapping in Update.
			Y = e.Y - dragPos.Y - offset.Y;
			X = e.X - dragPos.X - offset.X;

			draging = true;
		}


		protected void top_MouseDrop(object sender, MouseEventArgs e) {
			// Ends snapping; the position reached is kept.
			draging = false;
		}

		protected void bottom_MouseLeftDown(object sender, MouseEventArgs e) {
			// resizeValue is the cursor's distance from the current height, so the height then
			// changes in step with the cursor.
			resizeValue = e.Y - Height;
		}

		protected void bottom_MouseDrag(object sender, MouseEventArgs e) {

			// The new height follows the cursor and is clamped to the limits, then cut so Y plus
			// height stays within ViewHeight. That cut comes last and can take the height below
			// MinimumHeight. For example, height 150 pressed at 300 gives resizeValue 150; at 400
			// the height is 250, and with Y 200 and ViewHeight 420 it becomes 220.
			int i = e.Y - resizeValue;

			if (i < MinimumHeight) {
				i = MinimumHeight;
			}

			if (i > MaximumHeight) {
				i = MaximumHeight;
			}

			// 画面外の場合
			if (i + Y > ViewManager.ViewHeight) {
				i -= i + Y - ViewManager.ViewHeight;
			}

			Height = i;
		}

		protected void left_MouseLeftDown(object sender, MouseEventArgs e) {

			dragPos.X = e.X - X - offset.X;
			// resizeValue holds the right edge, X + Width, which the left drag keeps fixed.
			resizeValue = this.X + Width;
		}

		protected void left_MouseDrag(object sender, MouseEventArgs e) {

			// x is the new left edge from the cursor, and i is the width that keeps the right edge
			// at resizeValue. Past 0, the left is held at 0 and the width reaches the full right
			// edge.
			int right = Rectangle.Right;

			int x = e.X - dragPos.X - offset.X;

			int i = resizeValue - x;


			if (x < 0) {// ビュー領域外
				x = 0;
				i = resizeValue;
			}

			if (i < MinimumWidth) {
				i = MinimumWidth;
			} else if (i > MaximumWidth) {
				i = MaximumWidth;
			}

			// After clamping, x becomes right - i so the right edge does not move. For example,
			// with X 100 and Width 200, dragging the left to 250 gives width 50, clamped to 100,
			// so x becomes 200.
			if (right != i + x) {
				int diff = right - (i + x);
				x += diff;
			}

			// サイズ
			Width = i;
			X = x;
		}


		protected void right_MouseLeftDown(object sender, MouseEventArgs e) {
			// Uses the same scheme as the bottom edge, horizontally: the width follows the cursor,
			// is clamped, and is then trimmed so X plus width stays within ViewWidth.
			resizeValue = e.X - Width;
		}

		protected void right_MouseDrag(object sender, MouseEventArgs e) {

			int i = e.X - resizeValue;

			if (i < MinimumWidth) {
				i = MinimumWidth;
			}
			if (i > MaximumWidth) {
				i = MaximumWidth;
			}

			// 画面外
			if (i + X > ViewManager.ViewWidth) {
				i -= i + X - ViewManager.ViewWidth;
			}

			Width = i;
		}


		/// <summary>座標を調整する</summary>
		/// <param name="sender">イベント送信者</param>
		/// <param name="e">イベント引数</param>
		protected virtual void resized(object sender, ResizeEventArgs e) {

			// Top and bottom buttons span the full width, and left and right take the height of
			// dstRect[3], which a subclass refreshes before calling this. The close button stays
			// 20 px from the right.
			btnTop.Width	= rectangle.Width;
			btnBottom.Width	= rectangle.Width;
			btnLeft.Height	= dstRect[3].Height;
			btnRight.Height	= dstRect[3].Height;
			btnClose.X		= Width - 20;

			int	diffWidth	= e.DiffWidth;
			int diffHeight	= e.DiffHeight;

			// Children anchored on both sides stretch by the size change, and those anchored only
			// right or only bottom move by it; the rest stay put.
			foreach (Control ctrl in controls.Values) {
				if (diffWidth != 0) {
					if (ctrl.AnchorLeft && ctrl.AnchorRight) {
						ctrl.Width += diffWidth;
					} else if (!ctrl.AnchorLeft && ctrl.AnchorRight) {
						ctrl.X += diffWidth;
					}
				}
				if (diffHeight != 0) {
					if (ctrl.AnchorTop && ctrl.AnchorBottom) {
						ctrl.Height += diffHeight;
					} 
					if (!ctrl.AnchorTop && ctrl.AnchorBottom) {
						ctrl.Y += diffHeight;
					}
				}
			}
		}

		/// <summary>透過イベント</summary>
		/// <param name="sender">イベント送信者</param>
		/// <param name="e">イベント引数</param>
		protected void alphaChanged(object sender, AlphaChangedEventArgs e) {
			byte alpha;
			// Alpha is a 0 to 100 percentage mapped to a byte: over 100 gives 255, below 0 gives
			// 0, and 50 gives 127 because 127.5 is truncated. Children receive the raw, unclamped
			// percentage.
			if (e.Alpha > 100) {
				alpha = 255;
			} else if (e.Alpha < 0) {
				alpha = 0;
			} else {
				alpha = (byte)(e.Alpha * 2.55);
			}
			color = new Color(color.R, color.G, color.B, alpha);

			foreach (Control ctrl in controls.Values) {
				ctrl.Alpha = e.Alpha;
			}
		}

		/// <summary>フォーカスがある時のマウスのスクロールイベント</summary>
		/// <param name="sender">イベント送信者</param>
		/// <param name="e">イベント引数</param>
		protected void Dialog_MouseWheel(object sender, MouseWheelEventArgs e) {
			// The wheel event goes to children in turn until one sets e.Exist, which keeps the
			// remaining children from seeing it.
			foreach (Control ctrl in controls.Values) {
				ctrl.mouseWheel(this, e);
				if (e.Exist) {
					break;
				}
			}
		}
	}
}
