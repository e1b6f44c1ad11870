/*
 * Adds press-and-hold behaviour to a control. Mouse handlers set or clear a press flag, and each
 * Update shows the pressed or released source rectangles and counts how long the press has lasted.
 * Holding past a threshold raises RepeatButton, and it is raised again at a fixed interval while
 * the button stays held.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace net.zalsatia.gui.control
{
    public abstract class AbstractButton : Control
    {
        protected Rectangle[] pressed;
        protected Rectangle[] release;
        protected bool press = false;
        protected string text;

        /// <summary>
        /// Milliseconds the button has been held; reset to zero on any Update where it is not
        /// pressed.
        /// </summary>
        protected double pressedTime = 0;

        public event MouseEventHandler RepeatButton;

        public string Text { get { return text; } set { text = value; } }

        public double PressedTime { get { return pressedTime; } }

        /// <summary>
        /// This flag is separate from the base class flag, so the three handlers are attached only
        /// once even if Initialize runs again.
        /// </summary>
        bool initialized = false;
        public override void Initialize()
        {
            base.Initialize();
            if (!initialized)
            {
                initialized = true;
                MouseLeftDown += new MouseEventHandler(Button_MouseDown);
                MouseLeftUp += new MouseEventHandler(Button_MouseUp);
                MouseLeave += new MouseEventHandler(Button_MouseLeave);
            }
        }
        public override void Update(GameTime gameTime, MouseState state, Point offset, Rectangle target)
        {
            base.Update(gameTime, state, offset, target);
            if (press)
            {
                srcRect = pressed;
                pressedTime += gameTime.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                srcRect = release;
                pressedTime = 0;
            }
            // Past the start threshold the counter is wound back by one interval. The first repeat
            // comes after BUTTON_DOWN_REPEAT_START ms, and later ones every
            // BUTTON_DOWN_REPEAT_TIMING ms.
            if(pressedTime > Setting.BUTTON_DOWN_REPEAT_START)
            {
                pressedTime = Setting.BUTTON_DOWN_REPEAT_START - Setting.BUTTON_DOWN_REPEAT_TIMING;
                if (RepeatButton != null)
                    RepeatButton(this,new MouseEventArgs(state.X,state.Y));
            }
        }

        protected virtual void Button_MouseDown(object sender, MouseEventArgs e)
        {
            if (IsActive)
            {
                press = true;
            }
        }
        protected virtual void Button_MouseUp(object sender, MouseEventArgs e)
        {
            if (IsActive)
            {
                press = false;
            }
        }
        /// <summary>
        /// Dragging off a held button cancels the press. Clearing ActiveControl also keeps
        /// Control.MouseClick from raising MouseLeftUp on the later release.
        /// </summary>
        protected virtual void Button_MouseLeave(object sender, MouseEventArgs e)
        {
            if (IsActive && press)
            {
                press = false;
                Form.ActiveControl = null;
            }
        }
    }
}
