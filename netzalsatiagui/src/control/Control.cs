/*
 * Base for GUI controls. It keeps a bounding rectangle derived from its destination rectangles and
 * draws texture pieces clipped to the area its parent allows. It also turns per-frame MouseState
 * polls into enter, leave, click, double-click and wheel events. Each Update runs hit testing
 * before click handling, and Draw recurses into child controls with an accumulated offset and a
 * narrowed clip. Focus is shared through the form's ActiveControl: a press over the control claims
 * it, and the control must still hold it on release for the release to count as a click.
 * Initialize must run after dstRect is assigned, because that is when the bounding rectangle is
 * computed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using net.zalsatia.gui.view;
using System;
using System.Collections.Generic;

namespace net.zalsatia.gui.control
{
    public abstract class Control
    {
        /// <summary>
        /// Child controls keyed by name. When this is null, Draw and the Form setter have no
        /// children to visit.
        /// </summary>
        protected Dictionary<string, Control> controls;
        protected BasicForm form;
        protected Control parent;

        public Dictionary<string, Control> Controls { get { return controls; } }
        /// <summary>
        /// Each child's setter repeats this loop, so assigning a form reaches the whole subtree.
        /// </summary>
        public virtual BasicForm Form { 
            get { return form; } 
            
            set {
                form = value;
                if (controls != null)
                {
                    foreach (Control c in controls.Values)
                    {
                        c.Form = value;
                    }
                }
            } 
        }
        public virtual Control Parent { get { return parent; } set { parent = value; } }

        public event MouseEventHandler MouseLeftDown;
        public event MouseEventHandler MouseLeftUp;
        public event MouseEventHandler MouseRightDown;
        public event MouseEventHandler MouseRightUp;
        public event MouseWheelEventHandler MouseWheel;
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;
        public event MouseEventHandler MouseLeftDoubleClick;
        public event MouseEventHandler MouseRightDoubleClick;
        public event ResizeEventHandler Resized;
        public event AlphaChangedEventHandler AlphaChanged;

        /// <summary>
        /// Button states seen on the previous frame, compared with the current poll to detect press
        /// and release edges.
        /// </summary>
        protected ButtonState LButton, RButton;

        protected Point mousePointer;
        /// <summary>
        /// True when the pointer was inside the clipped hit area during the latest MouseMove.
        /// </summary>
        protected bool onMousePointer;

        /// <summary>
        /// Real time in milliseconds of the last counted release of each button, used for
        /// double-click timing.
        /// </summary>
        protected double LastLeftMouseUp, LastRightMouseUp;

        protected string name;

        protected Texture2D texture;
        /// <summary>
        /// Bounding box of all dstRect entries before the draw offset is added. The size setters
        /// change it without touching dstRect.
        /// </summary>
        protected Rectangle rectangle;
        /// <summary>
        /// Parallel arrays: srcRect[i] is the texture region drawn into dstRect[i].
        /// </summary>
        protected Rectangle[] srcRect;
        protected Rectangle[] dstRect;
        protected Color color = Color.White;
        protected bool visible = true;
        protected bool enable = true;
        protected Margin margin;
        /// <summary>
        /// Default limits applied when the Size, Width and Height setters clamp their values.
        /// </summary>
        protected Size minimum = new Size(0,0);
        protected Size maximum = new Size(1024,1024);

        protected bool anchorTop = true;
        protected bool anchorLeft = true;
        protected bool anchorRight = false;
        protected bool anchorBottom = false;

        private bool initialized;

        public string Name { get { return name; } set { name = value; } }
        public Size Miniumum { get { return minimum; } set { minimum = value; } }
        public int MinimumWidth { get { return minimum.Width; } set { minimum.Width = value; } }
        public int MinimumHeight { get { return minimum.Height; } set { minimum.Height = value; } }
        public Size Maximum { get { return maximum; } set { maximum = value; } }
        public int MaximumWidth { get { return maximum.Width; } set { maximum.Width = value; } }
        public int MaximumHeight { get { return maximum.Height; } set { maximum.Height = value; } }
        public virtual Point Position
        {
            get {
                return new Point(rectangle.X, rectangle.Y); 
            }
            // Ignored until dstRect exists. Every destination rectangle is shifted by the same
            // delta, so rectangle stays their bounding box: moving from (10,10) to (15,8) adds
            // (5,-2) to each piece.
            set
            {
                if (dstRect == null) return;
                Point diff;
                diff.X = value.X - rectangle.X;
                diff.Y = value.Y - rectangle.Y;
                for (int i = 0; i < dstRect.Length; i++)
                {
                    dstRect[i].X += diff.X;
                    dstRect[i].Y += diff.Y;
                }
                rectangle.X = value.X;
                rectangle.Y = value.Y;
            }
        }
        public virtual int X
        {
            get
            {
                return rectangle.X;
            }
            // Same delta shift as Position, on the horizontal axis only; the Y setter below does
            // the same vertically.
            set
            {
                if (dstRect == null) return;
                int diff = value - rectangle.X;
                for (int i = 0; i < dstRect.Length; i++)
                {
                    dstRect[i].X += diff;
                }
                rectangle.X = value;
            }
        }
        public virtual int Y
        {
            get
            {
                return rectangle.Y;
            }
            set
            {
                if (dstRect == null) return;
                int diff = value - rectangle.Y;
                for (int i = 0; i < dstRect.Length; i++)
                {
                    dstRect[i].Y += diff;
                }
                rectangle.Y = value;
            }
        }
        public Size Size
        {
            get
            {
                return new Size(rectangle.Width, rectangle.Height);
            }
            // Each side is clamped to the minimum and maximum, and maximum wins if the limits
            // cross. Resized gets the change from the old size: width 100 set to 2000 with maximum
            // 1024 gives 1024 and a difference of 924. dstRect is not adjusted here.
            set
            {
                int w = Math.Min(Math.Max(value.Width, minimum.Width), maximum.Width);
                int h = Math.Min(Math.Max(value.Height, minimum.Height), maximum.Height);
                int diferenceX = w - rectangle.Width;
                int diferenceY = h - rectangle.Height;
                rectangle.Width = w;
                rectangle.Height = h;
                if (Resized != null)
                    Resized(this, new ResizeEventArgs(diferenceX, diferenceY));
            }
        }
        public int Width
        {
            get
            {
                return rectangle.Width;
            }
            // Resized fires even when clamping leaves the width unchanged, with a difference of 0;
            // Height behaves the same.
            set
            {
                int w = Math.Min(Math.Max(value, minimum.Width), maximum.Width);
                int difference = w - rectangle.Width;
                rectangle.Width = w;
                if (Resized != null)
                    Resized(this, new ResizeEventArgs(difference, 0));
            }
        }
        public int Height
        {
            get
            {
                return rectangle.Height;
            }
            set
            {
                int h = Math.Min(Math.Max(value, minimum.Height), maximum.Height);
                int diference = h - rectangle.Height;
                rectangle.Height = h;
                if (Resized != null)
                    Resized(this, new ResizeEventArgs(0, diference));
            }
        }
        public Rectangle Rectangle { get { return rectangle; } }
        /// <summary>
        /// Exposed as a percentage of the color's 0–255 alpha. Values over 100 clamp to 255 and
        /// values below 0 to 0; others are scaled by 2.55 and truncated, so 50 becomes 127, which
        /// reads back as 49. AlphaChanged receives the value as passed, before clamping.
        /// </summary>
        public virtual int Alpha
        {
            get
            {
                return (int)(color.A / 2.55);
            }
            set
            {
                byte a;
                if (value > 100)
                {
                    a = 255;
                }
                else if (value < 0)
                {
                    a = 0;
                }
                else a = (byte)(value * 2.55);
                color = new Color(color.R, color.G, color.B, a);
                if (AlphaChanged != null)
                    AlphaChanged(this, new AlphaChangedEventArgs(value));
            }
        }
        public Color Color { get { return color; } set { color = value; } }
        /// <summary>
        /// Requires Form to be set. One control per form is active at a time, held in
        /// ActiveControl.
        /// </summary>
        public bool IsActive { get { return Form.ActiveControl == this; } }
        public virtual bool Visible { get { return visible; } set { visible = value; } }
        public bool Enable { get { return enable; } set { enable = value; } }

        /// <summary>
        /// Subscribing the empty handlers keeps MouseLeftUp and MouseRightUp non-null, which
        /// MouseClick relies on when it raises them without a null check.
        /// </summary>
        public Control()
        {
            MouseLeftUp += mouseLeftUp;
            MouseRightUp += mouseRightUp;
        }

        public Margin Margin { get { return margin; } set { margin = value; } }
        public bool AnchorTop { get { return anchorTop; } set { anchorTop = value; } }
        public bool AnchorLeft { get { return anchorLeft; } set { anchorLeft = value; } }
        public bool AnchorRight { get { return anchorRight; } set { anchorRight = value; } }
        public bool AnchorBottom { get { return anchorBottom; } set { anchorBottom = value; } }

        /// <summary>
        /// Runs once. The bounding rectangle is computed here from dstRect, so dstRect must already
        /// be assigned.
        /// </summary>
        public virtual void Initialize()
        {
            if (!initialized)
            {
                initialized = true;
                UpdateRectangle();
            }
        }

        /// <summary>
        /// Takes the union of all destination rectangles: (0,0,10,10) and (20,5,10,10) give
        /// (0,0,30,15). Does nothing while dstRect is null.
        /// </summary>
        protected virtual void UpdateRectangle()
        {
            if (dstRect == null) return;
            Point min = new Point(int.MaxValue, int.MaxValue);
            Point max = new Point(int.MinValue, int.MinValue);
            foreach (Rectangle r in dstRect)
            {
                min.X = Math.Min(min.X, r.Left);
                max.X = Math.Max(max.X, r.Right);
                min.Y = Math.Min(min.Y, r.Top);
                max.Y = Math.Max(max.Y, r.Bottom);
            }
            rectangle = new Rectangle(min.X, min.Y, max.X - min.X, max.Y - min.Y);
        }
        public void Focas()
        {
            Form.ActiveControl = this;
        }
        public virtual void ActiveChange()
        {

        }
        /// <summary>
        /// parent is the clip rectangle, and offset is the accumulated screen position of this
        /// control's coordinate origin.
        /// </summary>
        public virtual void Draw(SpriteBatch batch, Rectangle parent, Point offset)
        {
            if (dstRect == null)
                return;
            if (!visible)
                return;
            for (int i = 0; i < dstRect.Length; i++)
            {
                // Drawing stops when there is no texture or when srcRect has run out of entries,
                // so destination pieces without a matching source are not drawn.
                if (texture == null || srcRect == null || srcRect.Length == i)
                    break;
                Rectangle src = srcRect[i];
                Rectangle dst = dstRect[i];
                dst.X += offset.X;
                dst.Y += offset.Y;
                // Pieces entirely outside the clip are skipped; partly visible pieces are trimmed
                // to fit it.
                if (parent.Intersects(dst))
                {
                    RectangleTrim(parent, ref dst, ref src);
                    batch.Draw(texture, dst, src, color);
                }
            }
            if (controls != null)
            {
                // Children are positioned relative to this control's top-left corner inside its
                // margin.
                offset.X += (Rectangle.Left + Margin.Left);
                offset.Y += (Rectangle.Top + Margin.Top);
                Rectangle newParent;
                // Dialogs and item list boxes clip their children to their own margin-inset area,
                // cut on the right and bottom by the incoming clip. Other controls pass the
                // incoming clip through unchanged.
                if (this is AbstractDialog || this is ItemListBox)
                {
                    newParent = rectangle;
                    // The clip is placed from the incoming clip's origin plus the margin, not from
                    // offset.
                    newParent.X += parent.X + Margin.Left;
                    newParent.Width -= Margin.Width;
                    newParent.Y += parent.Y + Margin.Top;
                    newParent.Height -= Margin.Height;
                    if (newParent.Right > parent.Right)
                    {
                        newParent.Width += (parent.Right - newParent.Right);
                    }
                    if(newParent.Bottom > parent.Bottom)
                    {
                        newParent.Height += (parent.Bottom - newParent.Bottom);
                    }
                }
                else
                {
                    newParent = parent;
                }
                // A negative position shrinks the child clip by the overhang and moves its near
                // edge inward by the same amount.
                if (X < 0)
                {
                    newParent.Width += X;
                    newParent.X -= X;
                }
                if (Y < 0)
                {
                    newParent.Height += Y;
                    newParent.Y -= Y;
                }
                foreach (Control c in controls.Values)
                {
                    // Children that have no form yet get this control's form at draw time.
                    if (c.Form == null)
                        c.Form = form;
                    c.Draw(batch, newParent, offset);
                }
            }
        }

        /// <summary>
        /// Clips dst to parent and shortens src by the same pixel counts, with sizes floored at 0.
        /// The source origin moves only when src and dst have the same size in that dimension.
        /// Example: parent.Left 100, dst X 90 width 30, src width 30 gives diff 10; dst becomes X
        /// 100 width 20, and src moves 10 right and shrinks to 20.
        /// </summary>
        protected void RectangleTrim(Rectangle parent, ref Rectangle dst, ref Rectangle src)
        {
            int diff = 0;
            if (parent.Left > dst.Left)
            {
                diff = parent.Left - dst.Left;
                if (src.Width == dst.Width)
                    src.X += diff;
                dst.X += diff;
                src.Width = src.Width < diff ? 0 : src.Width - diff;
                dst.Width = dst.Width < diff ? 0 : dst.Width - diff;
            }
            // Right and bottom overhangs only shorten the rectangles; their origins stay where
            // they are.
            if (parent.Right < dst.Right)
            {
                diff = dst.Right - parent.Right;
                src.Width = src.Width < diff ? 0 : src.Width - diff;
                dst.Width = dst.Width < diff ? 0 : dst.Width - diff;
            }
            if (parent.Top > dst.Top)
            {
                diff = parent.Top - dst.Top;
                if (src.Height == dst.Height)
                    src.Y += diff;
                dst.Y += diff;
                src.Height = src.Height < diff ? 0 : src.Height - diff;
                dst.Height = dst.Height < diff ? 0 : dst.Height - diff;
            }
            if (parent.Bottom < dst.Bottom)
            {
                diff = dst.Bottom - parent.Bottom;
                src.Height = src.Height < diff ? 0 : src.Height - diff;
                dst.Height = dst.Height < diff ? 0 : dst.Height - diff;
            }
        }

        /// <summary>
        /// Disabled or hidden controls get no mouse processing. MouseMove must run first, because
        /// MouseClick reads the onMousePointer value it sets.
        /// </summary>
        public virtual void Update(GameTime gameTime, MouseState state, Point offset, Rectangle target)
        {
            if (!enable || !visible)
                return;
            MouseMove(state, offset, target);
            MouseClick(gameTime, state, target);
        }
        protected virtual void MouseClick(GameTime gameTime, MouseState state, Rectangle offset)
        {
            double totalTime = gameTime.TotalRealTime.TotalMilliseconds;
            // The form flag is set on every frame the button is held over this control, not just
            // on the press edge; nothing in this class clears it.
            if (state.LeftButton == ButtonState.Pressed && onMousePointer)
            {
                form.IsMouseLeftDown = true;
            }
            // Only a change since the last frame is handled. A press over the control makes it
            // ActiveControl. A release counts as a click only if this control still holds focus
            // and the pointer is still over it.
            if (LButton != state.LeftButton)
            {
                if(state.LeftButton == ButtonState.Pressed)
                {
                    if (onMousePointer)
                    {
                        Form.ActiveControl = this;
                    }
                }
                else
                {
                    if (IsActive && onMousePointer)
                    {
                        MouseLeftUp(this, new MouseEventArgs(state.X, state.Y));
                        // Releases at 1000 ms and 1250 ms make a double click when
                        // DOUBLE_CLICK_TIMING exceeds 250. The time is then stored, so each later
                        // release is measured from this one.
                        if (totalTime - LastLeftMouseUp < Setting.DOUBLE_CLICK_TIMING && MouseLeftDoubleClick != null)
                        {
                            MouseLeftDoubleClick(this, new MouseEventArgs(state.X, state.Y));
                        }
                        LastLeftMouseUp = totalTime;
                    }
                }
            }
            if (state.RightButton == ButtonState.Pressed && onMousePointer)
            {
                form.IsMouseRightDown = true;
            }
            if (RButton != state.RightButton)
            {
                if (state.RightButton == ButtonState.Pressed)
                {
                    if (onMousePointer)
                    {
                        Form.ActiveControl = this;
                    }
                }
                else
                {
                    if (IsActive && onMousePointer)
                    {
                        MouseRightUp(this, new MouseEventArgs(state.X, state.Y));
                        if (totalTime - LastRightMouseUp < Setting.DOUBLE_CLICK_TIMING && MouseRightDoubleClick != null)
                        {
                            MouseRightDoubleClick(this, new MouseEventArgs(state.X, state.Y));
                        }
                        LastRightMouseUp = totalTime;
                    }
                }
            }
            // Stored after both checks, so the next frame compares against this frame's states.
            RButton = state.RightButton;
            LButton = state.LeftButton;
        }
        /// <summary>
        /// Builds the visible hit area: negative local coordinates are cut to 0, the area is moved
        /// by offset, and then it is clipped to target. The pointer is tested as a 1x1 rectangle,
        /// and MouseEnter or MouseLeave fires only when the result differs from the previous frame.
        /// </summary>
        protected virtual void MouseMove(MouseState state, Point offset, Rectangle target)
        {
            bool bufferFlag = false;
            if (dstRect == null)
                return;
            Rectangle statePointer = new Rectangle(state.X, state.Y, 1, 1);
            Rectangle pos = rectangle;
            if (pos.X < 0)
            {
                pos.Width += pos.X;
                pos.X = 0;
            }
            if (pos.Y < 0)
            {
                pos.Height += pos.Y;
                pos.Y = 0;
            }
            pos.X += offset.X;
            pos.Y += offset.Y;
            if(pos.Top < target.Top)
            {
                pos.Height += pos.Top - target.Top;
                pos.Y += target.Top - pos.Top;
            }
            if (pos.Left < target.Left)
            {
                pos.Width += pos.Left - target.Left;
                pos.X += target.Left - pos.Left;
            }
            if (pos.Right > target.Right)
            {
                pos.Width += target.Right - pos.Right;
            }
            if (pos.Bottom > target.Bottom)
            {
                pos.Height += target.Bottom - pos.Bottom;
            }
            if (pos.Intersects(statePointer))
            {
                bufferFlag = true;
            }
            if (bufferFlag != onMousePointer)
            {
                if (bufferFlag)
                {
                    if(MouseEnter != null)
                    MouseEnter(this, new MouseEventArgs(state.X,state.Y));
                }
                else
                {
                    if(MouseLeave != null)
                    MouseLeave(this, new MouseEventArgs(state.X, state.Y));
                }
            }
            onMousePointer = bufferFlag;
        }
        /// <summary>
        /// Raises MouseLeftDown on behalf of other callers; MouseClick itself never raises it.
        /// </summary>
        protected internal void mouseLeftDown(object sender, MouseEventArgs e)
        {
            if (MouseLeftDown != null)
            {
                MouseLeftDown(sender, e);
            }
        }
        protected virtual void mouseLeftUp(object sender, MouseEventArgs e)
        {

        }
        protected internal virtual void mouseRightDown(object sender, MouseEventArgs e)
        {
            if (MouseRightDown != null)
            {
                MouseRightDown(sender, e);
            }
        }
        protected virtual void mouseRightUp(object sender, MouseEventArgs e)
        {

        }
        /// <summary>
        /// A control with wheel handlers consumes the event and sets Exist. Otherwise it passes the
        /// same sender up the parent chain, stopping if the sender is the parent, so the nearest
        /// ancestor with handlers receives the event.
        /// </summary>
        internal virtual void mouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (MouseWheel != null)
            {
                MouseWheel(sender, e);
                e.Exist = true;
            }
            else
            {
                if (Parent != null && sender != Parent)
                {
                    Parent.mouseWheel(sender, e);
                }
            }
        }
        protected virtual void mouseEnter(object sender, MouseEventArgs e)
        {

        }
        protected virtual void mouseLeave(object sender, MouseEventArgs e)
        {

        }

        public void AnchorAllSet()
        {
            AnchorTop = true;
            AnchorLeft = true;
            AnchorRight = true;
            AnchorBottom = true;
        }
        public void AnchorAllClear()
        {
            AnchorTop = false;
            AnchorLeft = false;
            AnchorRight = false;
            AnchorBottom = false;
        }
    }
}
