/*
 * Lets the mouse pick which physics object the player controls. The constructor adds a 1x1 sensor
 * rectangle to the simulator. Each Update moves it to the mouse point in world space, and on a
 * fresh left press the first object in simulator.Objs whose geometry collides with it becomes
 * player.Obj.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using WindowsGame2.Objs;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;

namespace WindowsGame2.Cursors
{
	public class ChangePlayer:CursorState
	{
		private Player player;
		private Body body;
		private Geom geom;
		private CustomPhysicsSimulator simulator;
        public ChangePlayer(Player player,CustomPhysicsSimulator simulator)
		{
			this.simulator = simulator;
            this.player = player;
            Texture = TextureManager.ChangePlayer;
			body = BodyFactory.Instance.CreateRectangleBody(simulator, 1f, 1f, 100f);
			geom = GeomFactory.Instance.CreateRectangleGeom(body, 1f, 1f);
			// As a sensor, the probe reports overlaps without pushing the bodies it touches.
			geom.IsSensor = true;
		}

        public override void Draw(SpriteBatch sprite, SpriteEffects effects,float layerdepth)
        {
            sprite.Draw(Texture, new Rectangle(Input.MouseState.X - 20, Input.MouseState.Y - 20, 40, 40), Color.White);
        }

        public override void Update(Camera camera)
        {
			// Subtracting the camera offset turns the screen-space mouse point into simulator
			// coordinates.
			body.Position = new Vector2(Input.MouseState.X, Input.MouseState.Y)-camera.Position;
			if (Input.MouseLeftButtonPress())
			{
				int i = 0;
				foreach (Obj item in simulator.Objs)
				{
					if (item.Geom.Collide(geom))
					{
						// i is kept equal to item's index, so this is the matched object; break
						// makes the first hit in list order win.
						player.Obj = simulator.Objs[i];
						break;
					}
					i++;
				}
			}
        }
	}
}
