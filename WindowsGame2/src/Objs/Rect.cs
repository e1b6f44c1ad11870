/*
 * A physics object with a rectangular body and a matching rectangular collision geometry, both
 * made through the base class's simulator and placed at the given position. One constructor takes
 * an explicit mass and color; the other takes the mass from a material and keeps that material on
 * the object.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame2.Materials;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;

namespace WindowsGame2.Objs
{
    public class Rect : Obj
    {
        public Rect(Vector2 position, int width, int height, int mass, Texture2D texture, Color color, CustomPhysicsSimulator simulator, ObjList.ObjType objType)
            : base(position, width, height, mass, texture, color, simulator, objType)
        {
            Body = BodyFactory.Instance.CreateRectangleBody(Simulator,width, height, mass);
            Body.Position = position;

            Geom = GeomFactory.Instance.CreateRectangleGeom(Simulator, Body, width, height);
            // A smaller cell gives a finer collision grid for this geometry's narrow-phase checks.
            Geom.CollisionGridCellSize = 3.0f;
        }

        public Rect(Vector2 position, int width, int height, Texture2D texture,Material material,CustomPhysicsSimulator simulator, ObjList.ObjType objType)
            : base(position, width, height, texture, material, simulator, objType)
        {
            Body = BodyFactory.Instance.CreateRectangleBody(Simulator,width, height, material.Mass);
            Body.Position = position;

            Geom = GeomFactory.Instance.CreateRectangleGeom(Simulator, Body, width, height);
            Geom.CollisionGridCellSize = 3.0f;

            Material = material;
        }
    }
}
