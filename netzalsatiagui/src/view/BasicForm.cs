/*
 * Holds a screen's top-level controls and input emulators and drives them once per frame. Update
 * first runs every emulator. Only while the window is active does it go on: it polls the mouse,
 * updates the visible controls, turns a press followed by a release inside the view into
 * LeftMouseClick or RightMouseClick, and moves a newly activated dialog to the end of the list. It
 * then sends held buttons or wheel movement to the active control, or else bit flags to
 * MouseProcess. Draw paints the controls in list order, so later ones appear on top. Activate
 * repositions controls by their anchors after newSize changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using net.zalsatia.gui.view;
using net.zalsatia.gui.control;
using net.zalsatia.gui.util;

namespace net.zalsatia.gui.view
{
    public abstract class BasicForm
    {
        /// <summary>
        /// LoadContent sets both to the view size; Activate lays controls out by the difference
        /// between newSize and oldSize, then copies newSize into oldSize.
        /// </summary>
        public Size oldSize;
        public Size newSize;
        /// <summary>
        /// Bit values that Update adds together: 1, 2 and 4 for buttons held now, and 64, 128 and
        /// 256 for buttons held on the previous active frame. A DRAGING value is the sum of both,
        /// e.g. 65 = 1 + 64 for the left button held across two frames. Update never sets the
        /// RELEASE bits.
        /// </summary>
        public const int MOUSE_L_PRESSED = 1;
        public const int MOUSE_R_PRESSED = 2;
        public const int MOUSE_M_PRESSED = 4;
        public const int MOUSE_L_RELEASE = 8;
        public const int MOUSE_R_RELEASE = 16;
        public const int MOUSE_M_RELEASE = 32;
        public const int MOUSE_PRE_L_PRESSED = 64;
        public const int MOUSE_PRE_R_PRESSED = 128;
        public const int MOUSE_PRE_M_PRESSED = 256;
        public const int MOUSE_PRE_L_RELEASE = 512;
        public const int MOUSE_PRE_R_RELEASE = 1024;
        public const int MOUSE_PRE_M_RELEASE = 2048;
        public const int MOUSE_L_DRAGING = 65;
        public const int MOUSE_R_DRAGING = 130;
        public const int MOUSE_M_DRAGING = 260;
        protected List<Control> controls; //各コントロールをコントロールするList
        protected Dictionary<string, IEmulator> emulator;   //プレイヤー操作をエミュレートする
        protected string name;  //フォームの名前
        protected Control activeControl; //アクティブなコントロール
        protected net.zalsatia.gui.view.ViewManager viewManager;
        /// <summary>
        /// Set by the ActiveControl setter, then used and cleared by the next Update.
        /// </summary>
        private Control topLvlControl;
        /// <summary>
        /// Cleared at the start of each active Update, before the controls run, and read after the
        /// control loop, so only a value set during that frame's control updates counts.
        /// </summary>
        internal bool IsMouseLeftDown;
        internal bool IsMouseRightDown;
        internal bool IsMouseDragging;
        /// <summary>
        /// Button states from the previous active frame, used to detect press and release edges; a
        /// trace flag records a seen press, so a release without one is ignored.
        /// </summary>
        private bool stateLMouse;
        private bool traceLMouse;
        private bool stateRMouse;
        private bool traceRMouse;
        /// <summary>
        /// Mouse state from the last active frame, used for the wheel delta and the PRE flags.
        /// </summary>
        private MouseState prestate;

        public List<Control> Controls
        {
            get { return controls; }
        }

        public string Name
        {
            get { return name; }
        }

        public Control ActiveControl
        {
            get { return activeControl; }
            set
            {
                // Assigning the same value again does nothing; otherwise the old control gets
                // ActiveChange, and only a control in the top-level list is queued to be raised.
                if (this.activeControl == value)
                    return;
                if (activeControl != null)
                    activeControl.ActiveChange();
                if (controls.Contains(value))
                    topLvlControl = value;
                activeControl = value;
            }
        }

        public void Add(Control control)
        {
            control.Form = this;
            // Append order is both update order and draw order, so the last control added is drawn
            // last.
            controls.Add(control);
        }

        public ViewManager ViewManager
        {
            get { return viewManager; }
            internal set { viewManager = value; }
        }

        public BasicForm(string name)
        {
            this.name = name;
            this.controls = new List<Control>();
        }

        /// <summary>
        /// BasicFormを初期化
        /// </summary>
        public virtual void LoadContent()
        {
            // With both sizes equal, Activate changes nothing until newSize is set to something
            // different.
            oldSize = new Size(ViewManager.ViewWidth, ViewManager.ViewHeight);
            newSize = oldSize; 
        }

        public virtual void UnloadContent()
        {
            
        }

        public void addEmurator(IEmulator emu)
        {
            if(emulator == null)
                emulator = new Dictionary<string, IEmulator>();
            // A duplicate name is ignored, and the existing emulator keeps its current enabled
            // state.
            if (emulator.ContainsKey(emu.Name))
                return;
            emu.IsEnable = true;
            emulator.Add(emu.Name, emu);
        }

        public void enableEmurator(string name, bool enable)
        {
            if (emulator == null)
                return;
            if(emulator.ContainsKey(name))
                emulator[name].IsEnable = enable;
        }

        public void removeEmurator(string name)
        {
            if(emulator == null)
                return;
            if (emulator.ContainsKey(name))
            {
                emulator[name] = null;
                emulator.Remove(name);
            }
        }

        public virtual void Update(GameTime gameTime)
        {           

            // Emulators run even while the window is inactive. None may add or remove emulators
            // during its update, because the dictionary is being enumerated.
            if (emulator != null && emulator.Count > 0)
            {
                foreach (IEmulator emu in emulator.Values)
                    emu.update(gameTime, viewManager);
            }

            // An inactive frame also skips refreshing prestate, so the next wheel delta and the
            // PRE flags compare against the last active frame.
            if (!viewManager.IsActiveWindow)
                return;

            IsMouseDragging = false;
            IsMouseLeftDown = false;
            IsMouseRightDown = false;

            MouseState newstate = Mouse.GetState();

            foreach (Control control in controls)
            {
                if (control.Visible)
                    control.Update(gameTime, newstate, Point.Zero, ViewManager.ViewArea);
            }

            //左クリックを処理
            bool state = (newstate.LeftButton == ButtonState.Pressed);
            // A change during a frame in which a control reported a held press is not treated as
            // an edge, but stateLMouse is still updated.
            if (state != stateLMouse && !IsMouseLeftDown)
            {
                if (state)
                {
                    // The field is cleared directly, so ActiveChange is not called for the old
                    // control.
                    activeControl = null;
                    traceLMouse = true;
                }//前回の処理でクリックが押し続けていた場合
                else if (traceLMouse)
                {
                    // The release must fall strictly inside the view; an x or y of 0, or one equal
                    // to the view size, is ignored.
                    if (newstate.X > 0 && newstate.X < ViewManager.ViewWidth && newstate.Y > 0 && newstate.Y < ViewManager.ViewHeight)
                        LeftMouseClick(newstate);
                    traceLMouse = false;
                }
            }
            stateLMouse = state;

            //右クリックを処理
            state = (newstate.RightButton == ButtonState.Pressed);
            if (state != stateRMouse && !IsMouseRightDown)
            {
                if (state)
                {
                    activeControl = null;
                    traceRMouse = true;
                }//前回の処理でクリックが押し続けていた場合
                else if (traceRMouse)
                {
                    if (newstate.X > 0 && newstate.X < ViewManager.ViewWidth && newstate.Y > 0 && newstate.Y < ViewManager.ViewHeight)
                        RightMouseClick(newstate);
                    traceRMouse = false;
                }
            }
            stateRMouse = state;

            

            //Upadeするコントロールを最前面に変更する－主にダイアログボックスの処理－
            if (topLvlControl != null)
            {
                // Only dialogs are moved, and removing then appending puts one last, so it updates
                // and draws after the others. This runs after the control loop, so the list is not
                // changed while it is being enumerated.
                if (topLvlControl is AbstractDialog)
                {
                    controls.Remove(topLvlControl);
                    controls.Add(topLvlControl);
                }
                topLvlControl = null;
            }

            // On the first active frame prestate is the default state, so the delta is the raw
            // wheel value. Each frame dispatches just one of left hold, right hold, wheel or
            // MouseProcess, in that order.
            int wheel = (newstate.ScrollWheelValue - prestate.ScrollWheelValue);
            //マウス押しっぱの処理
            if (IsMouseLeftDown && activeControl != null)
                activeControl.mouseLeftDown(this, new MouseEventArgs(newstate.X, newstate.Y));
            else if (IsMouseRightDown && activeControl != null)
                activeControl.mouseRightDown(this, new MouseEventArgs(newstate.X, newstate.Y));
            //ホイールの処理
            else if (wheel != 0 && activeControl != null)
                activeControl.mouseWheel(this, new MouseWheelEventArgs(wheel));
            else
            {
                // MouseProcess is skipped for a frame in which a control reported dragging.
                if (!IsMouseDragging)
                {
                    int flag = 0;
                    if (newstate.LeftButton == ButtonState.Pressed)
                        flag += MOUSE_L_PRESSED;
                    if (newstate.RightButton == ButtonState.Pressed)
                        flag += MOUSE_R_PRESSED;
                    if (newstate.MiddleButton == ButtonState.Pressed)
                        flag += MOUSE_M_PRESSED;
                    if (prestate.LeftButton == ButtonState.Pressed)
                        flag += MOUSE_PRE_L_PRESSED;
                    if (prestate.RightButton == ButtonState.Pressed)
                        flag += MOUSE_PRE_R_PRESSED;
                    if (prestate.MiddleButton == ButtonState.Pressed)
                        flag += MOUSE_PRE_M_PRESSED;

                    MouseProcess(newstate, flag);
                }
            }
            prestate = newstate;
        }

        public virtual void Draw(GameTime gameTime)
        {
            // All controls share one Begin/End pair and receive the whole view area with no
            // offset.
            SpriteBatch batch = ViewManager.SpriteBatch;
            batch.Begin();
            foreach (Control control in controls)
            {
                control.Draw(batch, ViewManager.ViewArea, Point.Zero);
            }
            batch.End();
        }

        /// <summary>
        /// Empty hooks for subclasses; RundomClickEmulator also calls LeftMouseClick directly on
        /// the view manager's active form.
        /// </summary>
        public virtual void LeftMouseClick(MouseState state)
        {
        }
        public virtual void RightMouseClick(MouseState state)
        {
        }
        public virtual void MouseProcess(MouseState state, int flag)
        {
        }

        public virtual void KeyDownHandle(Keys key)
        {
            // Back, Delete, Left and Right go to the active control's text editing; other keys do
            // nothing here.
            if (key == Keys.Back)
            {
                RemoveText();
                return;
            }
            else if (key == Keys.Delete)
            {
                DeleteText();
                return;
            }
            else if (key == Keys.Left)
            {
                MoveCorsor(-1);
                return;
            }
            else if (key == Keys.Right)
            {
                MoveCorsor(1);
                return;
            }
        }
        public virtual void KeyUpHandle(Keys key)
        {
        }
        public void InsertText(String text)
        {
            // These helpers do nothing unless the active control implements IEnableIME.
            if (activeControl is IEnableIME)
            {
                IEnableIME ime = activeControl as IEnableIME;
                ime.InsertText(text);
            }
        }
        public void RemoveText()
        {
            if (activeControl is IEnableIME)
            {
                IEnableIME ime = activeControl as IEnableIME;
                ime.RemoveText();
            }
        }
        public void DeleteText()
        {
            if (activeControl is IEnableIME)
            {
                IEnableIME ime = activeControl as IEnableIME;
                ime.DeleteText();
            }
        }
        public void MoveCorsor(int amount)
        {
            if (activeControl is IEnableIME)
            {
                IEnableIME ime = activeControl as IEnableIME;
                ime.MoveCorsor(amount);
            }
        }

        public virtual void Activate()
        {

            int dw = newSize.Width - oldSize.Width;
            int dh = newSize.Height - oldSize.Height;

            foreach (Control control in controls)
            {
                if (dw != 0)
                {
                    // A control anchored on both sides grows by dw, held between MinimumWidth and
                    // MaximumWidth, e.g. width 300 with dw 200 and maximum 400 becomes 400. An
                    // anchor on the right only moves it by dw.
                    if (control.AnchorLeft && control.AnchorRight)
                    {
                        if (control.MinimumWidth > control.Width + dw)
                            control.Width = control.MinimumWidth;
                        else if (control.MaximumWidth < control.Width + dw)
                            control.Width = control.MaximumWidth;
                        else
                            control.Width += dw;
                    }
                    else if (!control.AnchorLeft && control.AnchorRight)
                        control.X += dw;
                    else if (!control.AnchorLeft && !control.AnchorRight)
                    {
                        // With neither anchor, X scales by the width ratio, e.g. going from 800 to
                        // 1000 moves X from 400 to 500; a control anchored on the left only keeps
                        // its place.
                        float scale = (float)newSize.Width / (float)oldSize.Width;
                        control.X = (int)(control.X *scale);
                    }
                    // A right edge past the view pushes the control left by the overflow, e.g. a
                    // right edge of 1030 in a view 1000 wide moves X back by 30; this check runs
                    // only when the width changed.
                    if (control.Rectangle.Right > ViewManager.ViewWidth)
                    {
                        int am = control.Rectangle.Right - ViewManager.ViewWidth;
                        control.X -= am;
                    }
                }
                if (dh != 0)
                {
                    if (control.AnchorTop && control.AnchorBottom)
                    {
                        if (control.MinimumHeight > control.Height + dh)
                            control.Height = control.MinimumHeight;
                        else if (control.MaximumHeight < control.Height + dh)
                            control.Height = control.MaximumHeight;
                        else
                            control.Height += dh;
                    }
                    // A control anchored at top and bottom fails both tests here, so it is only
                    // resized above.
                    if (!control.AnchorTop && control.AnchorBottom)
                        control.Y += dh;
                    else if (!control.AnchorTop && !control.AnchorBottom)
                    {
                        float scale = (float)newSize.Height / (float)oldSize.Height;
                        control.Y = (int)(control.Y * scale);
                    }

                    if (control.Rectangle.Bottom > ViewManager.ViewHeight)
                    {
                        int am = control.Rectangle.Bottom - ViewManager.ViewHeight;
                        control.Y = control.Y - am;
                    }
                }
            }
            // After this copy, a second call without a new newSize changes nothing.
            oldSize = newSize;
        }
    }
}
