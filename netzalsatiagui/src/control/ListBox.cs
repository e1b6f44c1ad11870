/*
 * A read-only list box: text entries go into a ListPanel and a SliderBar scrolls them. The scroll
 * buttons, page buttons and mouse wheel move the list and then push its position to the slider as
 * a ratio. Dragging the slider works the other way, turning the slider's amount back into a list
 * index. resized shows the slider when Count exceeds Page and hides it otherwise, and sets the
 * list width to match. ajustHeight keeps the slider's rate and amount in step with Count and Page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using net.zalsatia.gui.control;
using net.zalsatia.gui.util;
using net.zalsatia.gui.view;

namespace net.zalsatia.gui.control
{
    /// <summary>
    /// リストを格納できるパネル。
    /// コントロールは追加できない。
    /// </summary>
    public class ListBox : AbstractPanel
    {
        #region static field

        /// <summary>
        /// Shared rectangles passed to Utility.SetRectangle together with the control's size to
        /// fill the nine source and destination rectangles.
        /// </summary>
        internal static Rectangle OUTER;
        internal static Rectangle INNER;

        #endregion

        #region fild

        /// <summary>
        /// Filled by reference from Utility.SetRectangle each time the rectangles are recomputed.
        /// </summary>
        private Point dst;

        #endregion

        #region contructor

        /// <summary>
        /// リストボックスのコンストラクタ。
        /// </summary>
        /// <param name="name">リストボックスに付ける名称。</param>
        /// <param name="rect">リストボックスの位置と大きさ。</param>
        public ListBox(string name, Rectangle rect, Color foreColor)
        {
            this.controls = new Dictionary<string, Control>();
            this.name = name;
            this.foreColor = foreColor;
            this.texture = ViewManager.DEFAULT_TEXTURE;
            this.srcRect = new Rectangle[9];
            this.dstRect = new Rectangle[9];
            Utility.SetRectangle(INNER, OUTER, rect, srcRect, dstRect, ref dst);
            // The slider must exist before the list panel, because the list's width is the box
            // width minus the slider's. The slider starts hidden.
            this.slider = new SliderBar("slider00001", new Rectangle(0, 0, rect.Width, rect.Height));
            this.slider.Visible = false;
            this.slider.Parent = this;
            this.panelLayout = new ListPanel("panel00001", new Rectangle(0, 0, rect.Width - slider.Width, rect.Height));
            this.panelLayout.Parent = this;
            // The list's margin is taken from the sizes of the first and last destination
            // rectangles computed just above.
            this.panelLayout.Margin = new Margin(dstRect[0].Height, dstRect[0].Width, dstRect[8].Width, dstRect[8].Height);
            this.controls.Add(panelLayout.Name, panelLayout);
            this.controls.Add(slider.Name, slider);
            // Initialize runs last because it subscribes to events of the slider and list panel
            // created above.
            this.Initialize();
        }
        
        #endregion

        #region function

        public void Add(String text, Color color)
        {
            this.panelLayout.Add(new Entry(text, color));

            // A zero-size resize only re-evaluates slider visibility. Once the slider is visible,
            // later adds skip this call.
            if (!this.slider.Visible)
            {
                this.resized(this, new ResizeEventArgs(0, 0));
            }
        }

        protected override void resized(object sender, ResizeEventArgs e)
        {
            // The base resize and the height copy run only for a real size change. A zero
            // ResizeEventArgs, as sent from Add, goes straight to the visibility check.
            if (e.DiffWidth != 0 || e.DiffHeight != 0)
            {
                base.resized(sender, e);
                this.panelLayout.Height = Height;
            }

            ListPanel listPanel = this.panelLayout as ListPanel;
            // Example with Page 5 and Count 3: page is 0 and diff is 3, and the first branch hides
            // the slider. With Page 5 and Count 8: page is 8, diff is 0 and pageIndex is 0, and
            // the last branch shows the slider.
            int pageIndex = listPanel.Page;
            int page = (pageIndex > listPanel.Count ? 0 : listPanel.Count);
            int diff = listPanel.Count - page;
            pageIndex = pageIndex - listPanel.Page;

            // True when Count is at most Page. The list then returns to index 0, the slider is
            // cleared and hidden, and the list takes the full width.
            if ((listPanel.Page + 1) > listPanel.Count)
            {
                listPanel.Index = 0;
                slider.Clear();
                
                if (slider.Visible)
                {
                    slider.Visible = false;
                }
                
                this.panelLayout.Width = this.Width;
            }
            else if (listPanel.Page > page)
            {
                if (!slider.Visible)
                {
                    slider.Visible = true;
                }

                this.panelLayout.Width = this.Width - slider.Width;
                listPanel.downScroll((listPanel.Count - listPanel.Page) + diff);
            }
            else
            {
                if (!slider.Visible)
                {
                    slider.Visible = true;
                }

                this.panelLayout.Width = this.Width - slider.Width;
                listPanel.downScroll(pageIndex + diff);
            }

            ajustHeight();
            // Recomputed from the current Rectangle so the nine rectangles follow the new size.
            Utility.SetRectangle(INNER, OUTER, Rectangle, srcRect, dstRect, ref dst);
        }

        protected float calcRatio()
        {
            ListPanel listPanel = this.panelLayout as ListPanel;
            float maxIndex = listPanel.Count - listPanel.Page;

            if (maxIndex == 0)
            {
                return 0;
            }

            // This is float division. For example, Count 20, Page 5 and Index 3 give 3 / 15 = 0.2.
            // A zero range, when Count equals Page, returns 0 instead of dividing.
            return listPanel.Index / maxIndex;
        }

        protected int calcIndex(float ratio)
        {
            ListPanel listPanel = this.panelLayout as ListPanel;
            float maxIndex = listPanel.Count - listPanel.Page;

            if (ratio == 0 || maxIndex == 0)
            {
                return 0;
            }

            // Truncates toward zero. For example, ratio 0.5 with Count 20 and Page 5 gives 7.5, so
            // the index is 7.
            return (int)(maxIndex * ratio);
        }

        public override void up_MouseDown(object sender, MouseEventArgs e)
        {
            this.panelLayout.upScroll(1);
            // Every scroll handler keeps this order: scroll the list, then turn the new Index into
            // a ratio and hand it to the slider.
            float ratio = calcRatio();
            this.slider.setAmount(ratio);
        }

        public override void down_MouseDown(object sender, MouseEventArgs e)
        {
            this.panelLayout.downScroll(1);
            float ratio = calcRatio();
            this.slider.setAmount(ratio);
        }

        public override void updown_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Only the sign of the wheel value matters; any nonzero value scrolls exactly one
            // step.
            if (e.Value == 0)
            {
                return;
            }

            if (e.Value > 0)
            {
                this.panelLayout.upScroll(1);
            }
            else
            {
                this.panelLayout.downScroll(1);
            }

            float ratio = calcRatio();
            this.slider.setAmount(ratio);
        }

        public override void pageup_MouseDown(object sender, MouseEventArgs e)
        {
            ListPanel listPanel = panelLayout as ListPanel;
            // Scrolls by Page entries at once.
            listPanel.upScroll(listPanel.Page);
            float ratio = calcRatio();
            this.slider.setAmount(ratio);
        }

        public override void pagedown_MouseDown(object sender, MouseEventArgs e)
        {
            ListPanel listPanel = panelLayout as ListPanel;
            listPanel.downScroll(listPanel.Page);
            float ratio = calcRatio();
            this.slider.setAmount(ratio);
        }

        protected override void insertEntry(object sender, EntryEventArgs e)
        {
            ajustHeight();
        }

        protected override void slider_MouseDrag(object sender, MouseEventArgs e)
        {
            ListPanel listPanel = panelLayout as ListPanel;
            // Here the slider drives the list, the reverse of the button and wheel handlers.
            float ratio = this.slider.Amount;
            int index = calcIndex(ratio);
            listPanel.setIndex(index);
        }

        private void ajustHeight()
        {
            ListPanel listPanel = panelLayout as ListPanel;
            float page = listPanel.Page;
            float count = listPanel.Count;

            // Runs only when Count exceeds Page. For example, Page 5 and Count 20 give a rate of
            // 0.25. Otherwise the slider is left as it is.
            if (0 < count - page)
            {
                float rate = page / count;
                this.slider.setRate(rate);
                float ratio = calcRatio();
                this.slider.setAmount(ratio);
            }
        }

        #endregion
    }
}
