/*
 * Holds child controls as layout entries and stacks them in one column at the left margin, each
 * new one below the lowest bottom edge. The panel's height follows its contents through
 * ajustHeight. Scrolling moves the panel itself by changing its Y, so a parent can show part of a
 * tall column. Update and Draw pass the accumulated offset down to each child.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using net.zalsatia.gui.control;
using net.zalsatia.gui.view;

namespace net.zalsatia.gui.control.extends
{
    public class ControlIconPanel : AbstractPanelLayout
    {
        #region field

        protected Boolean initialized = false;
        protected int controlMargin;

        #endregion

        #region contrucor

        public ControlIconPanel(String name, Rectangle rect, Color foreColor, int controlMargin)
        {
            this.name = name;
            this.foreColor = foreColor;
            this.controlMargin = controlMargin;
            // The single destination rectangle carries the given position and size. ajustHeight
            // later changes its height, and resized changes its width.
            this.dstRect = new Rectangle[] { rect };
            this.controls = new Dictionary<string, net.zalsatia.gui.control.Control>();
            this.Initialize();
        }

        #endregion

        #region initialize

        public override void Initialize()
        {
            base.Initialize();

            // The guard keeps AlphaChanged from being subscribed twice when Initialize is called
            // again; base.Initialize still runs each time.
            if (initialized)
            {
                return;
            }

            this.initialized = true;
            this.AlphaChanged += new AlphaChangedEventHandler(alphaChanged);
        }

        #endregion

        #region function

        public override void Update(GameTime gameTime, Microsoft.Xna.Framework.Input.MouseState state, Point offset, Rectangle target)
        {
            base.Update(gameTime, state, offset, target);
            offset.X += this.X;
            offset.Y += this.Y;

            foreach (Control control in controls.Values)
            {
                if (control.Form == null)
                {
                    control.Form = this.Form;
                }

                // As in AbstractPanel, children starting past the panel's width or height are
                // skipped.
                if (control.X > Width || control.Y > Height)
                {
                    continue;
                }

                // target is passed on unchanged, so this panel does not narrow the children's
                // mouse area.
                control.Update(gameTime, state, offset, target);
            }
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch batch, Rectangle parent, Point offset)
        {
            // The panel's X and Y are added to offset, as in Update. parent is a copy; narrowing it
            // to this panel's column (its left edge at the offset, as wide as the panel) only
            // affects the children drawn here.
            offset.X += this.X;
            offset.Y += this.Y;
            parent = Rectangle.Intersect(parent, new Rectangle(offset.X, parent.Y, this.Width, parent.Height));

            // Unlike Update, Draw does not skip children lying past the panel's size.
            foreach (Control control in controls.Values)
            {
                control.Draw(batch, parent, offset);
            }
        }

        public override void Add(Entry entry)
        {
            // Entries that are not ControlEntry are ignored without error.
            if (entry is ControlEntry)
            {
                this.Add(entry as ControlEntry);
            }
        }

        public virtual void Add(ControlEntry entry)
        {
            Control control = entry.EntryControl;

            // A control with the same name replaces the old one, which is detached first. The old
            // one is removed before the height is measured, so the new control goes below the
            // remaining controls rather than into the old slot.
            if (controls.ContainsKey(control.Name))
            {
                controls[control.Name].Parent = null;
                controls.Remove(control.Name);
            }

            control.Parent = this;
            // Example with margin 5 and one control at Y 5 with height 30: the new control gets Y
            // 40. In an empty panel it gets Y equal to the margin.
            control.Y = getControlsHeight();
            control.X = controlMargin;
            this.controls.Add(control.Name, control);
            ajustHeight();
            base.Add(entry);
        }

        protected void ajustHeight()
        {
            int height = getControlsHeight();
            // Both the layout rectangle and the single destination rectangle take the content
            // height.
            this.rectangle.Height = height;
            this.dstRect[0].Height = height;
        }

        protected virtual int getControlsHeight()
        {
            int height = 0;
            foreach (Control con in controls.Values)
            {
                if (height < (con.Y + con.Height))
                {
                    height = (con.Y + con.Height);
                }
            }
            // Returns the largest bottom edge plus one trailing margin. For example, bottoms of 35
            // and 70 with margin 5 give 75, and an empty panel gives 5.
            return height + controlMargin;
        }

        protected void alphaChanged(object sender, AlphaChangedEventArgs e)
        {
            foreach (Control control in controls.Values)
            {
                control.Alpha = e.Alpha;
            }
        }

        public override void Clear()
        {
            controls.Clear();
            // After clearing, the height falls to controlMargin alone.
            this.ajustHeight();
        }

        public override void upScroll(int amount)
        {
            // Amounts are in pixels. Moving the panel down brings earlier content into view;
            // downScroll moves it up.
            this.Y += amount;
        }

        public override void downScroll(int amount)
        {
            this.Y -= amount;
        }

        protected override void resized(object sender, ResizeEventArgs e)
        {
            // Only the width follows a resize; the height is left to ajustHeight.
            this.dstRect[0].Width += e.DiffWidth;
        }

        #endregion
    }
}
