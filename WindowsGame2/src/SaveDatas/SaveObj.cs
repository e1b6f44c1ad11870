/*
 * A flat, serializable record of one stage object: shape and material kept as names, plus
 * position, size, rotation and flags for static, player and goal. It holds only strings and
 * primitives and no physics types, so it can be written to and read from a stage file on its own.
 */
using System;
using WindowsGame2.Objs;

namespace WindowsGame2.SaveDatas
{
    /// <summary>
    /// Runtime serialization writes the private fields rather than the properties, so renaming or
    /// retyping a field changes what stage files hold.
    /// </summary>
    [Serializable()]
    public class SaveObj
    {
        private bool isPlayer;
        private bool isGoal;

        private bool isStatic;
        private float rotate;
        private string shape;
        private string material;
        private float x;
        private float y;
        /// <summary>
        /// Width and height are whole numbers, matching the int sizes the object constructors take.
        /// </summary>
        private int width;
        private int height;

        /// <summary>
        /// The argument order differs from the field order and ends in three bools (static, player,
        /// goal), which the compiler cannot tell apart if they are swapped.
        /// </summary>
        public SaveObj(string shape, string material, float x, float y, int width, int height, float rotate, bool isStatic,bool isPlayer,bool isGoal)
        {
            this.shape = shape;
            this.material = material;
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.rotate = rotate;
            this.isStatic = isStatic;
            this.isPlayer = isPlayer;
            this.isGoal = isGoal;
        }

        public bool IsGoal
        {
            get { return isGoal; }
            set { isGoal = value; }
        }

        public bool IsPlayer
        {
            get { return isPlayer; }
            set { isPlayer = value; }
        }

        public bool IsStatic
        {
            get { return isStatic;}
            set { isStatic = value; }
        }

        public float Rotate
        {
            get { return rotate; }
            set { rotate = value; }
        }

        public string Shape
        {
            get
            {
                return shape;
            }
            set
            {
                shape = value;
            }
        }

        public string Material
        {
            get
            {
                return material;
            }
            set
            {
                material = value;
            }
        }

        public float X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        public float Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }

        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }

        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }
    }
}
