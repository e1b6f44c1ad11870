/*
 * A cursor mode that, on a fresh left click, moves a 1x1 rectangular probe to the clicked world
 * point and flips the static flag of the first simulator object the probe overlaps. The probe is
 * built once in the constructor and only moved after that; Draw shows the cursor texture next to
 * the mouse.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using WindowsGame2.Objs;

using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;

namespace WindowsGame2.Cursors
{
    public class ChangeStatic : CursorState
    {
        CustomPhysicsSimulator simulator;

        Body body;
        Geom geom;

        InputState input = InputState.Instanse();

        public ChangeStatic(CustomPhysicsSimulator simulator)
        {
            this.simulator = simulator;
            Texture = TextureManager.Driver;

            // The probe's geometry is made without the simulator, so it never collides with
            // anything. It is only used as a collision probe.
            body = BodyFactory.Instance.CreateRectangleBody(simulator,1, 1, 100);

            geom = GeomFactory.Instance.CreateRectangleGeom(body, 1, 1);
        }

        public override void Update(Camera camera)
        {
            if (input.MouseLeftButtonPress())
            {
                // Mouse coordinates are in screen space; subtracting the camera offset gives the
                // world point the objects live in.
                body.Position = new Vector2(Input.MouseState.X, Input.MouseState.Y) - camera.Position;
                if (Input.MouseState.LeftButton == ButtonState.Pressed)
                {
                    foreach (Obj obj in simulator.Objs)
                    {
                        if (obj.Geom.Collide(geom))
                        {
                            obj.Body.IsStatic = !obj.Body.IsStatic;
                            // Only one object toggles per click, so objects that overlap at the
                            // clicked point are not all flipped at once.
                            break;
                        }
                    }
                }
            }
        }

        public override void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth)
        {
            // The 60x60 image is drawn with its bottom-left corner at the pointer.
            sprite.Draw(Texture, new Rectangle(Input.MouseState.X, Input.MouseState.Y - 60, 60, 60), Color.White);
        }
    }
}
