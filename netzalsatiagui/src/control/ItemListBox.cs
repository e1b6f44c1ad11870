/*
 * Shows a scrolling list of items built by ItemManager inside a nine-part frame. Entries go into
 * an ItemListPanel that is moved up and down inside the box: its Y is 0 at the top and negative
 * when scrolled down. A SliderBar is shown only when the panel is taller than the box, and the
 * panel gives up the slider's width while it shows. Buttons and the wheel scroll through upScroll
 * and downScroll, which clamp the step and then resync the slider. Dragging the slider moves the
 * panel the other way. An ItemDropArea covering the box forwards drops to the panel.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using net.zalsatia.gui.item;
using net.zalsatia.gui.view;
using net.zalsatia.gui.util;

namespace net.zalsatia.gui.control {
	public class ItemListBox : AbstractPanel {
		protected ItemDropArea dropArea;

		private Point dst;

		public ItemListBox(string name, Rectangle rect, Color foreColor) {
			this.name = name;
			this.foreColor = foreColor;
			this.controls = new Dictionary<string, Control>();

			texture = ViewManager.DEFAULT_TEXTURE;
			srcRect = new Rectangle[9];
			dstRect = new Rectangle[9];
			// Fills the nine source and destination frame rectangles from ListBox.INNER,
			// ListBox.OUTER and rect.
			Utility.SetRectangle(ListBox.INNER, ListBox.OUTER, rect, srcRect, dstRect, ref dst);

			slider = new SliderBar("slider00001", new Rectangle(0, 0, rect.Width, rect.Height));
			slider.Visible = false;

			panelLayout = new ItemListPanel("panel00001", new Rectangle(0, 0, rect.Width, 0));
			panelLayout.Parent = this;
			slider.Parent = this;
			// Drops on the box are forwarded to the item panel.
			dropArea = new ItemDropArea("dropArea00001", new Rectangle(0, 0, rect.Width, rect.Height), panelLayout as ItemListPanel);
			
			this.controls.Add(dropArea.Name, dropArea);
			this.controls.Add(slider.Name, slider);
			this.controls.Add(panelLayout.Name, panelLayout);
			this.Initialize();
		}

		public virtual void Add(string name) {
			// Names unknown to ItemManager are ignored without error.
			if (!ItemManager.ItemMap.ContainsKey(name)) {
				return;
			}

			ItemButton button = ItemManager.CreateItem(name);
			ItemEntry entry = new ItemEntry(button, foreColor);

			panelLayout.Add(entry);

			// Ratio of visible height to content height. Above 1 everything fits. For example, a
			// box 100 high over a panel 250 high gives 0.4 for the slider. An empty panel of
			// height 0 gives infinity for a positive Height, so the slider stays hidden.
			float st = (float)Height / panelLayout.Height;
			if (st > 1) {
				if (slider.Visible) {
					slider.Visible = false;
					panelLayout.Width = Width;
				}
			} else {
				if (!slider.Visible) {
					slider.Visible = true;
					panelLayout.Width = Width - slider.Width;
				}
				slider.setRate(st);
			}
		}

		protected override void resized(object sender, ResizeEventArgs e) {
			base.resized(sender, e);

			// Keeps the drop area covering the whole box after a resize.
			dropArea.Size = Size;

			if (e.DiffWidth != 0) {
				if (slider.Visible) {
					panelLayout.Width = Width - slider.Width;
				} else {
					panelLayout.Width = Width;
				}
			}
			
			ajustHeight();

			// The frame rectangles are rebuilt for the new bounds.
			Utility.SetRectangle(ListBox.INNER, ListBox.OUTER, Rectangle, srcRect, dstRect, ref dst);
		}

		protected override void insertEntry(object sender, EntryEventArgs e) {
			ajustHeight();
		}

		protected override void deleteEntry(object sender, EntryEventArgs e) {
			base.deleteEntry(sender, e);

			ajustHeight();
		}

		/// <summary>
		/// Re-evaluates the slider after entries change or the box resizes. With content that fits,
		/// the panel snaps back to the top.
		/// </summary>
		private void ajustHeight() {
			float st = (float)Height / panelLayout.Height;
			if (st > 1) {
				if (slider.Visible) {
					slider.Visible = false;
					panelLayout.Width = Width;
				}
				panelLayout.Y = 0;
			} else {
				if (!slider.Visible) {
					slider.Visible = true;
					panelLayout.Width = Width - slider.Width;
				}
				slider.setRate(st);

				int diff;
				// If the panel's bottom now sits above the box's bottom, the panel is shifted down
				// by the gap. For example, Height 100 and Bottom 80 give Y += 20.
				if (Height > panelLayout.Rectangle.Bottom) {
					diff = Height - panelLayout.Rectangle.Bottom;

					panelLayout.Y += diff;
				}
				setSliderPosition();
			}
		}

		public override void up_MouseDown(object sender, MouseEventArgs e) {
			// Line step is 8 pixels. The page buttons below use the box height.
			upScroll(8);
		}

		public override void down_MouseDown(object sender, MouseEventArgs e) {
			downScroll(8);
		}

		public override void pageup_MouseDown(object sender, MouseEventArgs e) {
			upScroll(Height);
		}

		public override void pagedown_MouseDown(object sender, MouseEventArgs e) {
			downScroll(Height);
		}

		private void upScroll(int amount) {
			// No scrolling happens when the content fits. Otherwise the step is cut so Y does not
			// pass 0. For example, Y = -5 with amount 8 gives Y + 8 = 3 > 0, so amount becomes 5.
			if (Height > panelLayout.Height) {
				amount = 0;
			} else if (0 < panelLayout.Y + amount) {
				amount = -panelLayout.Y;
			}

			panelLayout.upScroll(amount);
			setSliderPosition();
		}

		private void downScroll(int amount) {
			// Cuts the step so the panel's bottom does not rise above the box's bottom. For
			// example, Height 100, Bottom 104 and amount 8 give 96 < 100, so amount becomes 4.
			if (Height > panelLayout.Height) {
				amount = 0;
			} else if (Height > panelLayout.Rectangle.Bottom - amount) {
				amount = panelLayout.Rectangle.Bottom - Height;
			}

			panelLayout.downScroll(amount);
			setSliderPosition();
		}

		protected override void slider_MouseDrag(object sender, MouseEventArgs e) {
			setPanelPosition();
		}

		private void setSliderPosition() {
			// Slider position is the scrolled fraction of the overflow. A panel 300 high in a box
			// 100 high with Y = -50 gives 50 / 200 = 0.25. With no overflow, the slider is hidden
			// instead.
			float diff = panelLayout.Height - Height;
			if (diff > 0) {
				float amount = -panelLayout.Y / diff;
				slider.setAmount(amount);
			} else {
				slider.Visible = false;
				panelLayout.Width = Width;
			}
		}

		private void setPanelPosition() {
			// Inverse of setSliderPosition. Amount 0.25 with 200 of overflow gives Y = -50.
			float amount = slider.Amount * (panelLayout.Height - Height);
			panelLayout.Y = (int)-amount;
		}

		public override void updown_MouseWheel(object sender, MouseWheelEventArgs e) {
			// A positive wheel value scrolls up and a negative one scrolls down. Zero does
			// nothing.
			if (e.Value > 0) {
				upScroll(8);
			} else if (e.Value < 0) {
				downScroll(8);
			}
		}
	}
}
