/*
 * Hand state for dragging an object: at construction it picks the object the hand's geometry
 * overlaps, then each update moves that object to follow the mouse at its grab offset and lets the
 * scroll wheel turn it, until the left button is released.
 */
using System;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame2.Objs;

namespace WindowsGame2.Cursors
{
    public class Catch:HandState
    {
        TextureManager cTextureManager;
        CustomPhysicsSimulator simulator;
        Obj CatchObj;
        Vector2 positionDiff;
        float rotation;
        bool isCatch = false;
        InputState input = InputState.Instanse();
       
        /// <summary>
        /// If several objects overlap the hand, the last one in simulator.Objs wins; if none
        /// overlaps, isCatch stays false and Update does nothing.
        /// </summary>
        public Catch(TextureManager cTextureManager, Geom geom, CustomPhysicsSimulator simulator)
        {
            this.simulator = simulator;
            geom.IsSensor = true;
            Texture = cTextureManager.Catch;
            this.cTextureManager = cTextureManager;

            foreach (Obj obj in simulator.Objs)
            {

                if (obj.Geom.Collide(geom))
                {
                    CatchObj = obj;
                    rotation = obj.Body.Rotation;
                    // Offset from the object to the grab point, subtracted in Update so the object
                    // keeps its place relative to the cursor instead of snapping its centre onto
                    // it.
                    positionDiff = geom.Position - CatchObj.Geom.Position;
                    isCatch = true;
                }
            }
        }

        public void Release(Camera camera)
        {
            isCatch = false;
        }        

        public override void Update(Camera camera)
        {
          
            if (isCatch)
            {
                if (input.ScrollWheelValueDiff() != 0)
                {
                    // Each 120 of wheel difference adds one degree, converted to radians.
                    rotation += (float)
                        (input.ScrollWheelValueDiff() / 120 * Math.PI / 180);
                }

                if (input.MouseLeftButtonRelease())
                {
                    Release(camera);
                }

                else
                {
                    // Subtracting camera.Position turns the screen-space mouse into world
                    // coordinates; position and rotation are written every frame, overriding what
                    // the simulation computed for the held object.
                    CatchObj.Body.Position = input.MousePosition - camera.Position - positionDiff;
                    CatchObj.Body.Rotation = rotation;
                }
            }

        }

        public override void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth)
        {
            // Draws a 40x40 cursor icon centred on the mouse in screen coordinates.
            sprite.Draw(Texture,new Rectangle
                    (input.MouseState.X-20, input.MouseState.Y-20, 40, 40),
                    Color.White);
        }
    }
}
