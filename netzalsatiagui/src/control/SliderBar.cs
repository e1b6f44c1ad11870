/*
 * A vertical scroll bar made of five child controls stacked top to bottom: an up button, a page-up
 * area, a draggable thumb, a page-down area and a down button. Layout works out every child's
 * position and height from the bar's Height, rate (thumb length as a share of the track) and
 * amount (thumb position from 0 to 1). It runs after each change to rate or amount and after each
 * resize. Dragging the thumb sets amount from the mouse, and Update passes each frame's mouse
 * state to every child, shifted by the bar's own position.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using net.zalsatia.gui.view;

namespace net.zalsatia.gui.control {
	/// <summary>
	/// 縦のスライダー。上下のボタン、つまみ、つまみの上下のページ領域からなる。
	/// 渡された矩形の右端に、その高さで置かれる。
	/// </summary>
	public class SliderBar : Control {
		/// <summary>
		/// These are read when a bar and its children are built, so ViewManager.SetSkin must have
		/// filled them first.
		/// </summary>
		internal static Rectangle TRACK;
		internal static Rectangle DOWN_RELEASE;
		internal static Rectangle DOWN_PRESSED;
		internal static Rectangle THUMB;

		/// <summary>
		/// Smallest thumb height in pixels, unless the track itself is shorter.
		/// </summary>
		private const int MIN_THUMB = 8;

		/// <summary>
		/// An UpButton whose name and skin regions are replaced with the down-arrow ones after the
		/// base constructor has run.
		/// </summary>
		private class DownButton : UpButton {
			public DownButton() {
				name	= "DOWN00001";
				release	= new Rectangle[] { DOWN_RELEASE };
				pressed	= new Rectangle[] { DOWN_PRESSED };
				srcRect	= release;
			}
		}

		private class Thumb : AbstractDragButton {
			public Thumb() {
				name	= "THUMB00001";
				texture	= ViewManager.DEFAULT_TEXTURE;
				release	= new Rectangle[] { THUMB };
				pressed	= new Rectangle[] { THUMB };
				dstRect	= new Rectangle[] { new Rectangle(0, 0, THUMB.Width, THUMB.Height) };
				srcRect	= release;
				Initialize();
				// Keeps the only destination rectangle equal to the control's current rectangle
				// after each resize.
				Resized += (sender, e) => dstRect[0] = rectangle;
			}
		}

		private UpButton up = new UpButton();
		private UpButton down = new DownButton();
		private PageButton pageUp = new PageButton("PAGEUP00001", Point.Zero);
		private PageButton pageDown = new PageButton("PAGEDOWN00001", Point.Zero);
		private Thumb thumb = new Thumb();
		/// <summary>
		/// amount and rate stay in 0..1 through their setters. grab is the mouse's distance below
		/// the thumb top when the left button went down, so dragging keeps the thumb under the same
		/// point instead of jumping.
		/// </summary>
		private float amount;
		private float rate = 1;
		private int grab;

		public SliderBar(string name, Rectangle rect) {
			this.name	= name;
			texture		= ViewManager.DEFAULT_TEXTURE;
			int width	= UpButton.UP_RELEASE.Width;
			srcRect		= new Rectangle[] { TRACK };
			// The bar takes the up button's width and sits against the right edge of rect at its
			// full height. For example, rect X 100 and width 200 with a 13-wide button give X 287.
			dstRect		= new Rectangle[] { new Rectangle(rect.Right - width, rect.Y, width, rect.Height) };
			controls	= new Dictionary<string, Control>();
			// Dictionary.Add throws on a duplicate name; the five fixed names used here are
			// distinct.
			foreach (Control control in new Control[] { up, pageUp, thumb, pageDown, down }) {
				control.Parent = this;
				controls.Add(control.Name, control);
			}
			thumb.MouseLeftDown += (sender, e) => grab = e.Y - thumb.Y;
			thumb.MouseDrag += thumb_MouseDrag;
			Initialize();
			// Every child position depends on Height, so a resize lays them all out again.
			Resized += (sender, e) => { dstRect[0] = rectangle; Layout(); };
			Layout();
		}

		/// <summary>
		/// These setters only add handlers. Assigning twice adds a second handler rather than
		/// replacing the first.
		/// </summary>
		public MouseEventHandler Up { set { up.MouseLeftUp += value; up.RepeatButton += value; } }
		public MouseEventHandler Down { set { down.MouseLeftUp += value; down.RepeatButton += value; } }
		public MouseEventHandler PageUp { set { pageUp.MouseLeftUp += value; } }
		public MouseEventHandler PageDown { set { pageDown.MouseLeftUp += value; } }
		public MouseEventHandler Drag { set { thumb.MouseDrag += value; } }

		/// <summary>つまみの位置。0が一番上、1が一番下。</summary>
		public float Amount { get { return amount; } }

		private int TrackTop { get { return up.Height; } }
		/// <summary>
		/// Space between the two buttons, kept at 0 when the bar is shorter than both together.
		/// </summary>
		private int TrackHeight { get { return Math.Max(0, Height - up.Height - down.Height); } }

		/// <summary>表示されている割合。つまみの長さになる。</summary>
		public void setRate(float rate) {
			// A rate of 1.5 is clamped to 1, which gives a thumb the full track height.
			this.rate = Math.Max(0, Math.Min(1, rate));
			Layout();
		}

		public void setAmount(float amount) {
			this.amount = Math.Max(0, Math.Min(1, amount));
			Layout();
		}

		public void Clear() {
			amount = 0;
			rate = 1;
			Layout();
		}

		private void Layout() {
			// Example with buttons 13 high and Height 200: TrackHeight is 174, rate 0.25 gives a
			// thumb 43 high, and amount 0.5 puts its top at 13 + (131 * 0.5 → 65) = 78. MIN_THUMB
			// is applied before the cap at TrackHeight, so a track shorter than 8 gets a thumb
			// that fills it.
			int thumbHeight = Math.Min(TrackHeight, Math.Max(MIN_THUMB, (int)(TrackHeight * rate)));
			int thumbY = TrackTop + (int)((TrackHeight - thumbHeight) * amount);
			up.Position = Point.Zero;
			down.Position = new Point(0, Height - down.Height);
			pageUp.Position = new Point(0, TrackTop);
			pageUp.Height = thumbY - TrackTop;
			thumb.Position = new Point(0, thumbY);
			thumb.Height = thumbHeight;
			pageDown.Position = new Point(0, thumbY + thumbHeight);
			pageDown.Height = TrackTop + TrackHeight - (thumbY + thumbHeight);
		}

		private void thumb_MouseDrag(object sender, MouseEventArgs e) {
			int free = TrackHeight - thumb.Height;
			// The thumb top is the mouse Y minus grab, clamped to the track, and amount is its
			// share of the free travel. With free 131, TrackTop 13 and a top at 78, amount is
			// 65/131 ≈ 0.496. With no free travel, amount stays 0 instead of dividing by zero.
			int y = Math.Max(TrackTop, Math.Min(TrackTop + free, e.Y - grab));
			amount = free > 0 ? (float)(y - TrackTop) / free : 0;
			Layout();
		}

		public override void Update(GameTime gameTime, MouseState state, Point offset, Rectangle target) {
			base.Update(gameTime, state, offset, target);
			// The base update still runs, but the children get no input while the bar is disabled
			// or hidden.
			if (!enable || !visible) {
				return;
			}
			// Children are placed relative to the bar, so the bar's position is added to this
			// local copy of the offset before it is passed down.
			offset.X += X;
			offset.Y += Y;
			foreach (Control control in controls.Values) {
				// A child that has no form takes the bar's form on its first update.
				if (control.Form == null) {
					control.Form = Form;
				}
				control.Update(gameTime, state, offset, target);
			}
		}
	}
}
