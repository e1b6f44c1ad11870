/*
 * Wraps a physics rectangle with a number and an optional parameterless callback, so a screen can
 * place a pressable block in the simulator and invoke whatever PressEvent holds. Both constructors
 * build the Rect the same way, and only the second attaches a callback.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame2.Objs;

namespace WindowsGame2
{
    public class Button
    {
        /// <summary>
        /// Callback signature used by PressEvent; it takes no arguments and returns nothing.
        /// </summary>
        public delegate void PressDelegate();
        private Rect rect;
        public Rect Rect
        {
            get { return rect; }
            set { rect = value; }
        }
        private int no;
        public int No
        {
            get { return no; }
            set { no = value; }
        }

        PressDelegate pressEvent;
        // プロパティ
        public PressDelegate PressEvent
        {
            get { return pressEvent; }
            set { pressEvent = value; }
        }

        public Button(Vector2 position, int width, int height, int mass,
            Texture2D texture, Color color,
            CustomPhysicsSimulator simulator, ObjList.ObjType objType)
        {
            rect = new Rect(position, width, height, mass, texture, color, simulator, objType);
        }

        public Button(Vector2 position, int width, int height, int mass,
            Texture2D texture, Color color, 
            CustomPhysicsSimulator simulator, ObjList.ObjType objType,
            PressDelegate pressDelegate)
        {
            rect = new Rect(position, width, height, mass, texture, color, simulator, objType);
            // The field starts null, so after this line PressEvent holds exactly the delegate
            // passed in, or stays null if null was passed.
            pressEvent += pressDelegate;
        }
    }
}
