/*
 * Shows a scrolling list of text entries. Each added Entry is kept in items, and a copy goes into
 * view, where any entry wider than the inner width is split into several lines. Drawing shows page
 * lines of view from index onward, and doAutoScroll moves index so that newly added lines come
 * into sight. A resize rebuilds view from items without auto-scrolling and recomputes page.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using net.zalsatia.gui.view;
using net.zalsatia.gui.util;
using System.Collections.Generic;
using System;

namespace net.zalsatia.gui.control
{
    public class ListPanel : AbstractPanelLayout
    {
        protected int lineHeight;
        protected int index;    //表示開始位置
        protected int page;
        /** リスト最終地点での自動スクロールの処理 */
        protected bool autoScroll;

        public int Index
        {
            get { return index; }
            set { this.index = value; }
        }

        public int Page { get { return page; } }

        public bool AutoScroll
        {
            get { return autoScroll; }
            set { autoScroll = value; }
        }

        /// <summary>アイテムの数を取得</summary>
        public int Count
        {
            get { return view.Count; }
        }

        /// <summary>リストのアイテム</summary>
        protected List<Entry> items = new List<Entry>();

        /// <summary>描画されるリスト</summary>
        protected List<Entry> view = new List<Entry>();

        private bool initialized = false;

        public ListPanel(String name, Rectangle rect)
        {
            this.name = name;
            this.dstRect = new Rectangle[] { rect };
            this.autoScroll = true;
            Initialize();
        }

        public override void Initialize()
        {
            base.Initialize();
            if (!initialized)
            {
                initialized = true;
                // The height of a single glyph is used as the height of every line, and page is
                // the number of full lines that fit, e.g. (100 - 10) / 18 = 5.
                lineHeight = FontDraw.GetSize("!").Height;
                page = (this.Height - this.Margin.Height) / lineHeight;
            }
        }

        public override void Draw(SpriteBatch batch, Rectangle parent, Point offset)
        {
            base.Draw(batch, parent, offset);
            offset.X += this.Margin.Left;
            offset.Y += this.Margin.Top;
            parent.X += this.Margin.Left;
            parent.Y += this.Margin.Top;
            parent.Width -= this.Margin.Left;
            parent.Height -= this.Margin.Height;
            DrawItem(parent, offset);
        }

        ///<summary>リストの描画処理</summary>
        protected void DrawItem(Rectangle parent, Point offset)
        {
            Point pos = Point.Zero;
            // 描画位置初期化
            pos.X = X + offset.X;
            pos.Y = Y + offset.Y;
            // 描画終了位置を求める
            int last = Math.Min(this.view.Count, index + this.page);
            // 描画処理
            for (int i = index; i < last; i++)
            {
                // Each line goes one lineHeight below the Y of the point FontDraw.Draw returns,
                // starting at the panel's own Y plus offset.
                pos.Y = FontDraw.Draw(this.view[i].Text, pos, parent, this.view[i].Color).Y + lineHeight;
            }
        }

        public override void Add(Entry item)
        {
            // The unwrapped entry is kept in items so that resized can wrap it again for a new
            // width.
            items.Add(item);
            AddView(item, true);
            base.Add(item);
        }

        private void AddView(Entry item, bool autoScroll)
        {
            // Text narrower than the inner width is added as the same Entry; anything else is
            // split character by character.
            if (this.Width - this.Margin.Width > FontDraw.GetSize(item.Text).Width)
            {
                this.view.Add(item);
                if (autoScroll)
                {
                    doAutoScroll();
                }
                return;
            }
            float width = 0;
            int tpos = 0, size = 0;

            for (int i = 0; i < item.Text.Length; i++)
            {
                Size fntSize = FontDraw.GetSize(item.Text[i]);
                // Example with an inner width of 100 and characters 30 wide in "ABCD": after three
                // characters the width is 90, and the fourth would reach 120, so "ABC" is added
                // and the next line starts at "D" with width 30.
                if (this.Width - this.Margin.Width <= width + fntSize.Width)
                {
                    this.view.Add(new Entry(item.Text.Substring(tpos, size), item.Color));
                    tpos = i;
                    size = 1;
                    width = fntSize.Width;
                    // A resize rebuild passes false, so the user's scroll position is kept.
                    if (autoScroll)
                    {
                        doAutoScroll();
                    }
                    continue;
                }
                width += fntSize.Width;
                size++;
            }
            this.view.Add(new Entry(item.Text.Substring(tpos), item.Color));
            if (autoScroll)
            {
                doAutoScroll();
            }
        }

        public override void Clear()
        {
            index = 0;
            this.view.Clear();
            items.Clear();
        }

        protected override void resized(object sender, ResizeEventArgs e)
        {
            this.view.Clear();
            foreach (Entry item in items)
            {
                AddView(item, false);
            }
            // index is left as it was; only the page size follows the new height.
            page = (this.Height - this.Margin.Height) / lineHeight;
        }

        public override void upScroll(int amount)
        {
            /* 既に先頭に居る場合、処理を抜ける */
            if (index < 1) return;
            /* 先頭までの距離よりも移動量の方が大きければ動きを補正 */
            if (index < amount)
            {
                index = 0;
                return;
            }
            /* index 移動 */
            index -= amount;
        }
        public override void downScroll(int amount)
        {
            // A move past the last full page sets index to Count - page, e.g. Count 20, page 5,
            // index 10, amount 8 gives 15; a list shorter than one page ends at 0.
            if (this.view.Count < index + amount + page)
            {
                index = this.view.Count - page;
            }
            else
            {
                index += amount;
            }
            if (index < 0) index = 0;
        }
        public void setIndex(int index)
        {
            // An index that would leave fewer than page lines after it is refused, and the current
            // index is kept.
            if (this.view.Count < index + page) return;
            this.index = index;
        }

        ///<summary>リスト表示方法を自動にしたら自動スクロールの処理</summary>
        protected void doAutoScroll()
        {
            if (!autoScroll)
                return;
            // Scrolls only when exactly one line lies below the shown page, e.g. index 0, page 5
            // and a new sixth line give index 1; a list scrolled further up stays put.
            if (this.view.Count == index + page + 1)
                downScroll(1);
        }
    }
}
