// Stand-in for XNA 3.1 (which can't be had here): mouse and keyboard read from the game's window.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState { Released, Pressed }

    /// <summary>XNA's key values; they are the Windows virtual key codes.</summary>
    public enum Keys
    {
        /// <summary>
        /// Only part of XNA's key set is named here. Other virtual key codes still reach the game
        /// as unnamed values through the casts in WindowInput.
        /// </summary>
        None = 0, Back = 8, Tab = 9, Enter = 13, Pause = 19, CapsLock = 20, Kanji = 25, Escape = 27,
        ImeConvert = 28, ImeNoConvert = 29, Space = 32, PageUp = 33, PageDown = 34, End = 35, Home = 36,
        Left = 37, Up = 38, Right = 39, Down = 40, Insert = 45, Delete = 46,
        D0 = 48, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A = 65, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        NumPad0 = 96, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9,
        Multiply = 106, Add = 107, Separator = 108, Subtract = 109, Decimal = 110, Divide = 111,
        F1 = 112, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift = 160, RightShift = 161, LeftControl = 162, RightControl = 163, LeftAlt = 164, RightAlt = 165,
        OemSemicolon = 186, OemPlus = 187, OemComma = 188, OemMinus = 189, OemPeriod = 190, OemQuestion = 191,
        OemTilde = 192, OemOpenBrackets = 219, OemPipe = 220, OemCloseBrackets = 221, OemQuotes = 222, OemBackslash = 226
    }

    public struct MouseState
    {
        private readonly int x, y, scrollWheelValue;
        private readonly ButtonState left, middle, right, xButton1, xButton2;

        public MouseState(int x, int y, int scrollWheel, ButtonState leftButton, ButtonState middleButton,
                          ButtonState rightButton, ButtonState xButton1, ButtonState xButton2)
        {
            this.x = x; this.y = y; scrollWheelValue = scrollWheel;
            left = leftButton; middle = middleButton; right = rightButton;
            this.xButton1 = xButton1; this.xButton2 = xButton2;
        }

        public int X { get { return x; } }
        public int Y { get { return y; } }
        public int ScrollWheelValue { get { return scrollWheelValue; } }
        public ButtonState LeftButton { get { return left; } }
        public ButtonState MiddleButton { get { return middle; } }
        public ButtonState RightButton { get { return right; } }
        public ButtonState XButton1 { get { return xButton1; } }
        public ButtonState XButton2 { get { return xButton2; } }

        public static bool operator ==(MouseState a, MouseState b)
        {
            return a.x == b.x && a.y == b.y && a.scrollWheelValue == b.scrollWheelValue && a.left == b.left
                && a.middle == b.middle && a.right == b.right && a.xButton1 == b.xButton1 && a.xButton2 == b.xButton2;
        }
        public static bool operator !=(MouseState a, MouseState b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is MouseState && this == (MouseState)obj; }
        public override int GetHashCode() { return x ^ (y << 12) ^ (scrollWheelValue << 4) ^ (int)left ^ ((int)right << 1); }
    }

    public struct KeyboardState
    {
        private readonly Keys[] pressed;

        public KeyboardState(params Keys[] keys) { pressed = keys == null ? new Keys[0] : keys.Distinct().ToArray(); }

        public Keys[] GetPressedKeys() { return pressed == null ? new Keys[0] : (Keys[])pressed.Clone(); }
        public bool IsKeyDown(Keys key) { return pressed != null && Array.IndexOf(pressed, key) >= 0; }
        public bool IsKeyUp(Keys key) { return !IsKeyDown(key); }
        public ButtonState this[Keys key] { get { return IsKeyDown(key) ? ButtonState.Pressed : ButtonState.Released; } }
    }

    /// <summary>What the game's window reports: pointer, buttons, summed wheel and held keys.</summary>
    internal static class WindowInput
    {
        internal static System.Windows.Forms.Control Window;
        internal static int Wheel;
        /// <summary>Buttons pressed since the last GetState, so a click shorter than a frame still counts.</summary>
        internal static System.Windows.Forms.MouseButtons Pressed;
        internal static readonly HashSet<Keys> Held = new HashSet<Keys>();
        /// <summary>Keys pressed since the last GetState, so a tap shorter than a frame still counts.</summary>
        internal static readonly HashSet<Keys> Tapped = new HashSet<Keys>();

        internal static void Attach(System.Windows.Forms.Control window)
        {
            Window = window;
            window.MouseDown += (s, e) => Pressed |= e.Button;
            window.MouseWheel += (s, e) => Wheel += e.Delta;
            window.KeyDown += (s, e) => { lock (Held) { Held.Add((Keys)(int)e.KeyCode); Tapped.Add((Keys)(int)e.KeyCode); } e.Handled = true; };
            window.KeyUp += (s, e) => { lock (Held) Held.Remove((Keys)(int)e.KeyCode); };
            window.LostFocus += (s, e) => { lock (Held) Held.Clear(); };
        }
    }

    public static class Mouse
    {

        public static MouseState GetState()
        {
            System.Windows.Forms.Control window = WindowInput.Window;
            if (window == null || window.IsDisposed)
            {
                return new MouseState();
            }
            System.Drawing.Point p = window.PointToClient(System.Windows.Forms.Control.MousePosition);
            // Buttons pressed since the last call are reported as held even if already released,
            // and that record is then cleared. XNA's GetState reports only the buttons down at
            // that moment.
            System.Windows.Forms.MouseButtons b = System.Windows.Forms.Control.MouseButtons | WindowInput.Pressed;
            WindowInput.Pressed = System.Windows.Forms.MouseButtons.None;
            return new MouseState(p.X, p.Y, WindowInput.Wheel,
                Is(b, System.Windows.Forms.MouseButtons.Left), Is(b, System.Windows.Forms.MouseButtons.Middle),
                Is(b, System.Windows.Forms.MouseButtons.Right), Is(b, System.Windows.Forms.MouseButtons.XButton1),
                Is(b, System.Windows.Forms.MouseButtons.XButton2));
        }

        private static ButtonState Is(System.Windows.Forms.MouseButtons held, System.Windows.Forms.MouseButtons button)
        {
            return (held & button) != 0 ? ButtonState.Pressed : ButtonState.Released;
        }
    }

    public static class Keyboard
    {
        public static KeyboardState GetState()
        {
            lock (WindowInput.Held)
            {
                // Keys tapped since the last call count as down along with the keys still held,
                // and the taps are then cleared. XNA reports only the keys down at that moment.
                KeyboardState state = new KeyboardState(WindowInput.Held.Union(WindowInput.Tapped).ToArray());
                WindowInput.Tapped.Clear();
                return state;
            }
        }
    }
}
