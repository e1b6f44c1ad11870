/*
 * Serializable record of one material as SaveData stores it: name, mass, four colour channels,
 * friction, a repellent value and a killer flag. The constructor sets every field, and each field
 * is exposed as a read-write property. Colour channels hold what SaveData.Save passes from the
 * material's Color, 0 to 255 each, and SaveData.Load divides them by 255.
 */
using System;
using Microsoft.Xna.Framework;

namespace WindowsGame2.SaveDatas
{
    [Serializable()]
    public class SaveMaterial
    {
        string name;
        float mass;
        float r;
        float g;
        float b;
        float a;
        float friction;
        float repellent;
        bool isKiller;

        /// <summary>
        /// Arguments are stored as given, with no range checks.
        /// </summary>
        public SaveMaterial(string name, float mass, float r,
            float g, float b, float a,
            float friction, float repellent, bool isKiller)
        {
            this.name = name;
            this.mass = mass;
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
            this.friction = friction;
            this.repellent = repellent;
            this.isKiller = isKiller;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public float Repellent
        {
            get { return repellent; }
            set { repellent = value; }
        }
        public float Friction
        {
            get { return friction; }
            set { friction = value; }
        }
        public float A
        {
            get { return a; }
            set { a = value; }
        }
        public float B
        {
            get { return b; }
            set { b = value; }
        }
        public float G
        {
            get { return g; }
            set { g = value; }
        }
        public float R
        {
            get { return r; }
            set { r = value; }
        }
        public float Mass
        {
            get { return mass; }
            set { mass = value; }
        }
        public bool IsKiller
        {
            get { return isKiller; }
            set { isKiller = value; }
        }
    }

}
