/*
 * Base for scrollable panels that pair a layout panel holding entries with a slider bar.
 * Initialize connects handlers, most of which subclasses supply: the slider's up, down, drag and
 * page callbacks, the layout's insert and delete events, and the panel's own alpha, resize and
 * wheel events. So slider and panelLayout must be assigned before Initialize runs. Update hands
 * the mouse to each child with an offset and a clip area built up from this panel's position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace net.zalsatia.gui.control
{
    public abstract class AbstractPanel : Control
    {
        #region variable

        protected AbstractPanelLayout panelLayout;
        protected SliderBar slider;
        protected Color foreColor;
        protected Boolean initialized = false;

        #endregion

        #region abstract function

        public abstract void up_MouseDown(object sender, MouseEventArgs e);

        public abstract void down_MouseDown(object sender, MouseEventArgs e);

        public abstract void pageup_MouseDown(object sender, MouseEventArgs e);

        public abstract void pagedown_MouseDown(object sender, MouseEventArgs e);

        public abstract void updown_MouseWheel(object sender, MouseWheelEventArgs e);

        protected abstract void insertEntry(object sender, EntryEventArgs e);

        protected abstract void slider_MouseDrag(object sender, MouseEventArgs e);

        #endregion

        #region function

        public override void Initialize()
        {
            base.Initialize();

            // base.Initialize runs on every call, but the wiring below runs only once. Without the
            // guard, the += subscriptions would attach each handler again and fire it twice.
            if (initialized)
            {
                return;
            }

            initialized = true;
            // Slider callbacks are assigned with =, so each one replaces any handler set earlier
            // instead of adding to it.
            this.slider.Up = new MouseEventHandler(up_MouseDown);
            this.slider.Down = new MouseEventHandler(down_MouseDown);
            this.slider.Drag = new MouseEventHandler(slider_MouseDrag);
            this.slider.PageUp = new MouseEventHandler(pageup_MouseDown);
            this.slider.PageDown = new MouseEventHandler(pagedown_MouseDown);
            this.panelLayout.InsertEntry += new EntryEventHandler(insertEntry);
            this.panelLayout.DeleteEntry += new EntryEventHandler(deleteEntry);
            this.AlphaChanged += new AlphaChangedEventHandler(alphaChanged);
            this.Resized += new ResizeEventHandler(resized);
            this.MouseWheel += new MouseWheelEventHandler(updown_MouseWheel);
        }

        public override void Update(GameTime gameTime, MouseState state, Point offset, Rectangle target)
        {
            base.Update(gameTime, state, offset, target);
            // offset and target are copies, so these changes only shape what the children receive.
            // For example, a panel at X 10 inside an offset of 100 gives its children an offset of
            // 110.
            offset.X += this.X;
            offset.Y += this.Y;
            // Children take the mouse only inside the panel's visible area.
            target = Rectangle.Intersect(target, new Rectangle(offset.X, offset.Y, Width, Height));

            foreach (Control control in controls.Values)
            {
                if (control.Form == null)
                {
                    control.Form = this.Form;
                }

                // Children whose top-left corner lies past the panel's width or height are neither
                // updated nor given the mouse.
                if (control.X > Width || control.Y > Height)
                    continue;

                control.Update(gameTime, state, offset, target);
            }
        }

        public void Clear()
        {
            // Both are emptied but stay in controls as children of the panel.
            this.slider.Clear();
            this.panelLayout.Clear();
        }

        protected virtual void deleteEntry(object sender, EntryEventArgs e)
        {
        }

        protected virtual void resized(object sender, ResizeEventArgs e)
        {
            // The slider stays as tall as the panel and moves by the width change, so it keeps its
            // distance from the right edge.
            slider.Height = this.rectangle.Height;
            slider.X += e.DiffWidth;
        }

        private void alphaChanged(object sender, AlphaChangedEventArgs e)
        {
            foreach (Control control in this.controls.Values)
            {
                control.Alpha = e.Alpha;
            }
        }

        #endregion
    }
}
