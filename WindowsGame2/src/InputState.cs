/*
 * Keeps one shared snapshot of keyboard and mouse state per frame and answers edge-triggered
 * questions about it. Update moves the current states into the previous slots and polls new ones,
 * so it must run exactly once per frame before any query. Calling it twice in one frame would make
 * both snapshots equal and hide every press and release. The press and release checks each compare
 * the two snapshots, so they report true for just one frame per transition.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame2
{
    public class InputState
    {
        private MouseState previousMouseState;
        private MouseState mouseState;
        private KeyboardState previousKeyboardState;
        private KeyboardState keyboardState;

        private Vector2 mousePosition;

        /// <summary>
        /// The constructor is private, so all callers share this one instance through Instanse.
        /// </summary>
        private static InputState inputState = new InputState();

        public static InputState Instanse()
        {
            if (inputState == null)
            {
                inputState = new InputState();
            }

            return inputState;
        }

        private InputState()
        {
        }

        public MouseState PreviousMouseState
        {
            get { return previousMouseState; }
            set { previousMouseState = value; }
        }

        public MouseState MouseState
        {
            get { return mouseState; }
            set { mouseState = value; }
        }

        public KeyboardState PreviousKeyboardState
        {
            get { return previousKeyboardState; }
            set { previousKeyboardState = value; }
        }

        public KeyboardState KeyboardState
        {
            get { return keyboardState; }
            set { keyboardState = value; }
        }

        public Vector2 MousePosition
        {
            get { return mousePosition; }
            set { mousePosition = value; }
        }

        public void Update()
        {
            PreviousKeyboardState = KeyboardState;
            KeyboardState = Keyboard.GetState();
            
            PreviousMouseState = MouseState;
            MouseState = Mouse.GetState();

            // Kept as a vector because geometry hit tests take a Vector2 point.
            mousePosition = new Vector2(mouseState.X, mouseState.Y);
        }

        /// <summary>
        /// True only on the frame the key goes from up to down; while the key stays held, the
        /// result is false.
        /// </summary>
        public bool IsKeyPress(Keys key)
        {
            if (KeyboardState.IsKeyDown(key))
            {
                if (PreviousKeyboardState.IsKeyUp(key))
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsKeyRelease(Keys key)
        {
            if (KeyboardState.IsKeyUp(key))
            {
                if (PreviousKeyboardState.IsKeyDown(key))
                {
                    return true;
                }
            }

            return false;
        }

        public bool MouseLeftButtonPress()
        {
            if (MouseState.LeftButton == ButtonState.Pressed)
            {
                if (PreviousMouseState.LeftButton == ButtonState.Released)
                {
                    return true;
                }
            }

            return false;
        }

        public bool MouseRightButtonPress()
        {
            if (MouseState.RightButton == ButtonState.Pressed)
            {
                if (PreviousMouseState.RightButton == ButtonState.Released)
                {
                    return true;
                }
            }

            return false;
        }

        public bool MouseLeftButtonRelease()
        {
            if (MouseState.LeftButton == ButtonState.Released)
            {
                if (PreviousMouseState.LeftButton == ButtonState.Pressed)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when X and Y equal the previous snapshot, that is, when the pointer has not
        /// moved since the last Update.
        /// </summary>
        public bool MouseMove()
        {
            if (MouseState.X == PreviousMouseState.X && MouseState.Y == PreviousMouseState.Y)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ScrollWheelValue is cumulative, so the difference is the wheel movement since the last
        /// Update; a previous value of 360 and a current value of 240 give -120.
        /// </summary>
        public int ScrollWheelValueDiff()
        {
            return MouseState.ScrollWheelValue - PreviousMouseState.ScrollWheelValue;
        }
    }
}
