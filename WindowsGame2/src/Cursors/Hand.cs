/*
 * Cursor tool that puts a static 40x40 body and geometry into the simulator at the mouse and
 * switches hand states by button input. Pressing over an object starts a Catch, holding elsewhere
 * shows Clench, and releasing returns to Open. The current state is checked by comparing runtime
 * type names.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using WindowsGame2.Objs;
using FarseerGames.FarseerPhysics;

namespace WindowsGame2.Cursors
{
    public class Hand : CursorState
    {
        HandState handState;
        private Geom geom;
        public Geom Geom
        {
            get { return geom; }
            set { geom = value; }
        }
        private Body body;
        public Body Body
        {
            get { return body; }
            set { body = value; }
        }
        CustomPhysicsSimulator simulator;

        public Hand(CustomPhysicsSimulator simulator)
        {
            this.simulator = simulator;
            body = BodyFactory.Instance
                    .CreateRectangleBody(simulator, 40, 40, 100f);
            geom = GeomFactory.Instance.CreateRectangleGeom(body, 40, 40);

            // Set from screen coordinates before any camera is known; the first Update moves it to
            // world coordinates.
            body.Position = Input.MousePosition;
            // Static, so the simulation does not move the hand; Update places it by setting
            // Position directly.
            body.IsStatic = true;

            simulator.Add(geom);
            handState = new Open(TextureManager, Geom);
        }

        public override void Update(Camera camera)
        {


            // The current state updates before it may be replaced below, so a Catch made this
            // frame first updates on the next frame.
            handState.Update(camera);
            body.Position = Input.MousePosition - camera.Position;
            // On the press frame a Catch is made only if the hand overlaps some object; Catch then
            // scans again to pick which one.
            if (Input.MouseLeftButtonPress())
            {
                foreach (Obj obj in simulator.Objs)
                {
                    if (geom.Collide(obj.Geom))
                    {
                        handState = new Catch(TextureManager, geom, simulator);
                        break;
                    }
                }
            }

            else if (Input.MouseState.LeftButton == ButtonState.Pressed)
            {
                // While held, an active Catch is kept; otherwise the state becomes Clench.
                if (handState.GetType().Name != "Catch")
                {
                    handState = new Clench(TextureManager, geom);
                }
            }
            else
            {
                // Built anew only when the state is not already Open.
                if (handState.GetType().Name != "Open")
                {
                    handState = new Open(TextureManager, geom);
                }
            }

            // Every pass assigns Body.IsStatic, so the value left after the loop comes from the
            // last geometry in GeomList.
            foreach (Geom g in simulator.GeomList)
            {
                if (Geom.Collide(g) && g.Body.IsStatic && g.Equals(Geom))
                {
                    Body.IsStatic = false;
                }
                else
                {
                    Body.IsStatic = true;
                }
            }
        }

        public override void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth)
        {
            handState.Draw(sprite, effects, layerdepth);
        }
    }
}
