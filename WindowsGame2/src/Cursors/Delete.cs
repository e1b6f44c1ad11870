/*
 * An eraser cursor. Each Update moves a 50 by 50 sensor under the mouse. While the left button is
 * held, it removes from the shared simulator at most one spring and at most one object of the
 * chosen list that touch the sensor. Draw only paints the eraser image at the mouse's screen
 * position. The sensor lives in world coordinates, so Update must get the current camera for hits
 * to match what is drawn.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using WindowsGame2.Objs;

namespace WindowsGame2.Cursors
{
    public class Delete : CursorState
    {
        /// <summary>
        /// 物理演算のボディ情報
        /// </summary>
        private Body body;
        /// <summary>
        /// 当たり判定の形
        /// </summary>
        private Geom geom;

        /// <summary>
        /// The simulator that owns the springs and objects this cursor removes; the sensor body is
        /// created in it too.
        /// </summary>
        private CustomPhysicsSimulator simulator;

        /// <summary>
        /// Chooses which list Update searches: created objects or stage objects.
        /// </summary>
        private ObjList.ObjType objType;

        public Delete(CustomPhysicsSimulator simulator,ObjList.ObjType objType)
        {
            this.objType = objType;
            this.simulator = simulator;
            Texture = TextureManager.Eraser;
            // A 1 by 1 body of mass 100; the area that detects hits comes from the 50 by 50 geom,
            // not from this body.
            body = BodyFactory.Instance.CreateRectangleBody(simulator, 1.0f, 1.0f, 100.0f);
            geom = GeomFactory.Instance.CreateRectangleGeom(body, 50.0f, 50.0f);
            // As a sensor the geom reports overlaps without pushing the objects it touches.
            geom.IsSensor = true;
        }

        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="effects"></param>
        /// <param name="layerdepth"></param>
        public override void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth)
        {
            // The 30-pixel offsets centre the 60 by 60 image on the mouse.
            sprite.Draw(Texture,
                new Rectangle(
                    Input.MouseState.X - 30,
                    Input.MouseState.Y - 30,
                    60,
                    60
                    ),
                new Color(255, 255, 255)
               );
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="camera"></param>
        public override void Update(Camera camera)
        {
            // Objects are drawn at their world position plus camera.Position, so subtracting it
            // turns the mouse's screen point into world space. With the mouse at (400,300) and the
            // camera at (-100,0), the sensor goes to (500,300).
            body.Position = new Vector2(Input.MouseState.X, Input.MouseState.Y) - camera.Position; 
            // This tests the held state, not a fresh press, so holding the button keeps deleting
            // up to one spring and one object per update.
            if (Input.MouseState.LeftButton == ButtonState.Pressed)
            {
                foreach (CustomSpring spr in simulator.Springs)
                {
                    try
                    {
                        // A spring that is not a LinearSpring throws here, and the empty catch
                        // skips it.
                        LinearSpring linearSpring = (LinearSpring)spr.Spring;

                        // Attach points are offsets from each body, so adding the body position
                        // gives the world point tested against the sensor.
                        if (geom.Collide(linearSpring.AttachPoint1 + linearSpring.Body1.Position)
                            || geom.Collide(linearSpring.AttachPoint2 + linearSpring.Body2.Position))
                        {
                            simulator.Springs.Remove(spr);
                            simulator.Remove(spr.Spring);
                            // Leaving the loop right after removing from Springs stops the foreach
                            // from moving on over a list that has changed, which would throw.
                            break;
                        }
                    }
                    catch { }
                }

                switch (objType)
                {
                    case ObjList.ObjType.Create:
                        foreach (Obj obj in simulator.Objs.CreateObjs)
                        {
                            if (obj.Geom.Collide(geom)) 
                            {
                                simulator.Remove(obj,objType);
                                break;
                            }
                        }
                        break;
                    case ObjList.ObjType.Stage:
                        foreach (Obj obj in simulator.Objs.StageObjs)
                        {
                            if (obj.Geom.Collide(geom))
                            {
                                // The player's object and the goal are never erased, even when
                                // they lie under the cursor.
                                if (obj != simulator.Player.Obj && obj != simulator.Goal.Oval)
                                {
                                    simulator.Remove(obj, objType);
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
        }
    }
}
