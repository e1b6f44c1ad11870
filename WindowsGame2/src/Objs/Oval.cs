/*
 * An ellipse-shaped physics object. Both constructors pass their arguments to the Obj base and
 * then create a Farseer ellipse body and geometry, with radii of half the given width and height,
 * placed at the given point. One constructor takes an explicit mass and colour; the other takes
 * the mass from a Material and stores that Material.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics;
using WindowsGame2.Materials;


namespace WindowsGame2.Objs
{
	public class Oval:Objs.Obj
	{
        public Oval(Vector2 position, int width, int height, int mass, Texture2D texture,Color color, CustomPhysicsSimulator simulator,ObjList.ObjType objType)
			:base(position,width,height,mass,texture,color,simulator,objType)
        {
            // width / 2 is integer division, so an odd size drops the half: a width of 25 gives an
            // X radius of 12.
            Body = BodyFactory.Instance.CreateEllipseBody(Simulator, width / 2, height / 2, mass);
			Body.Position = position;


            // For collision, the outline is approximated with 10 edges.
            Geom = GeomFactory.Instance.CreateEllipseGeom(Simulator, Body, width / 2, height / 2, 10);
            Geom.CollisionGridCellSize = 3f;
		}

        public Oval(Vector2 position, int width, int height, Texture2D texture,Material material, CustomPhysicsSimulator simulator,ObjList.ObjType objType)
            :base(position,width,height,texture,material,simulator,objType)
        {
            Body = BodyFactory.Instance.CreateEllipseBody(Simulator, width / 2, height / 2, material.Mass);
            Body.Position = position;

            Geom = GeomFactory.Instance.CreateEllipseGeom(Simulator, Body, width/2, height/2, 10);
            Geom.CollisionGridCellSize = 3f;

            Material = material;
        }
	}
}
