/*
 * Cursor tool for dragging out an ellipse: pressing the left button records a start point, holding
 * updates the end point and previews a translucent oval, and releasing builds an Oval in the
 * simulator when both sides exceed MIN_SIZE. For the Create object type the simulation is paused
 * while dragging, and for Stage the new oval is made static.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WindowsGame2.Objs;
using System;

namespace WindowsGame2.Cursors
{
    public class CreateOval : CursorState
    {

        Vector2 startPosition;
        Vector2 endPosition;

        CustomPhysicsSimulator simulator;

        private ObjList.ObjType objType;
        public ObjList.ObjType ObjType
        {
            get { return objType; }
            set { objType = value; }
        }
        /// <summary>
        /// Minimum drag extent in pixels on each axis; the truncated size must exceed it, so a
        /// 7-pixel side is rejected and 8 is accepted.
        /// </summary>
        private int MIN_SIZE = 7;

        public CreateOval(CustomPhysicsSimulator simulator, ObjList.ObjType objType)
        {
            this.objType = objType;
            this.simulator = simulator;
            Texture = TextureManager.CreateOval;
        }

        public override void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth)
        {
            MouseState m = Input.MouseState;
            // The preview shows only while the button is held; start and end are still screen
            // coordinates here, because Update converts them to world only on release.
            if (m.LeftButton == ButtonState.Pressed)
            {
                // The four branches cover each drag direction so the rectangle always gets its
                // top-left corner and a positive size, e.g. start (100,100) and end (60,150) take
                // the third branch: x 60, y 100, size 40x50. A drag with zero width or height
                // matches no branch and draws no preview.
                if (endPosition.X - startPosition.X > 0
                    && endPosition.Y - startPosition.Y > 0)
                {
                    // Drawn with a translucent white tint over the oval texture.
                    sprite.Draw(TextureManager.Oval,
                    new Rectangle
                        ((int)startPosition.X,
                        (int)startPosition.Y,
                        (int)(endPosition.X - startPosition.X),
                        (int)(endPosition.Y - startPosition.Y)),
                          new Color(255f, 255f, 255f, 0.3f));
                }

                else if (endPosition.X - startPosition.X > 0
                    && endPosition.Y - startPosition.Y < 0)
                {
                    sprite.Draw(TextureManager.Oval,
                    new Rectangle
                        ((int)startPosition.X,
                        (int)(endPosition.Y),
                        (int)(endPosition.X - startPosition.X),
                        (int)(Math.Abs(endPosition.Y - startPosition.Y))),
                          new Color(255f, 255f, 255f, 0.3f));
                }

                else if (endPosition.X - startPosition.X < 0
                    && endPosition.Y - startPosition.Y > 0)
                {
                    sprite.Draw(TextureManager.Oval,
                    new Rectangle
                        ((int)endPosition.X,
                        (int)startPosition.Y,
                        (int)(Math.Abs(endPosition.X - startPosition.X)),
                        (int)(Math.Abs(endPosition.Y - startPosition.Y))),
                          new Color(255f, 255f, 255f, 0.3f));
                }

                else if (endPosition.X - startPosition.X < 0
                    && endPosition.Y - startPosition.Y < 0)
                {
                    sprite.Draw(TextureManager.Oval,
                    new Rectangle
                        ((int)endPosition.X,
                         (int)endPosition.Y,
                         (int)(Math.Abs(endPosition.X - startPosition.X)),
                         (int)(Math.Abs(endPosition.Y - startPosition.Y))),
                          new Color(255f, 255f, 255f, 0.3f));
                }


            }

            // Tool icon, 60x60, drawn with its bottom-left corner at the mouse pointer.
            sprite.Draw(Texture,
                new Rectangle
                    (Input.MouseState.X, Input.MouseState.Y - 60, 60, 60),
                Color.White);
        }

        public override void Update(Camera camera)
        {
            if (Input.MouseState.LeftButton == ButtonState.Pressed)
            {
                // Runs on the press frame too, before startPosition is set below, so both corners
                // start equal and the preview grows with the drag.
                endPosition = Input.MousePosition;
            }
            if (Input.MouseLeftButtonPress())
            {
                if (objType == ObjList.ObjType.Create)
                {
                    // Pauses the simulation while a Create-type shape is being dragged; the
                    // release branch resumes it.
                    simulator.IsStop = true;
                }
                startPosition = Input.MousePosition;
            }
            else if (Input.MouseLeftButtonRelease())
            {
                if (objType == ObjList.ObjType.Create)
                {
                    simulator.IsStop = false;
                }
                // Both corners are converted to world coordinates by subtracting the camera
                // offset, once, at release.
                endPosition -= camera.Position;
                startPosition -= camera.Position;
                if ((int)Math.Abs(endPosition.X - startPosition.X) > MIN_SIZE
                    && (int)Math.Abs(endPosition.Y - startPosition.Y) > MIN_SIZE)
                {
                    // The centre is the midpoint of the corners: start (0,0) and end (40,20) give
                    // end - (end - start)/2 = (20,10), with width 40 and height 20. The material
                    // is the one stored under the key ノーマル.
                    Oval oval = new Oval(
                        endPosition - (endPosition - startPosition) / 2,
                        (int)Math.Abs(endPosition.X - startPosition.X),
                        (int)Math.Abs(endPosition.Y - startPosition.Y),
                        TextureManager.Oval,
                        simulator.Materials["ノーマル"],
                        simulator,
                        objType);
                    if (objType == ObjList.ObjType.Stage)
                    {
                        // Stage-type ovals are fixed in place by making the body static after
                        // creation.
                        oval.Body.IsStatic = true;
                    }
                }
            }
        }


        
    }
}
