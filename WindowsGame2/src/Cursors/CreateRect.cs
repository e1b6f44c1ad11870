/*
 * Drags out an axis-aligned rectangle with the left mouse button and, on release, builds a Rect
 * object of that size in the simulator. Update records the press point and keeps the latest held
 * point as the drag end. While the button is down, Draw previews the area from those same
 * screen-space points. On release both points are shifted into world space, and the object is
 * built only if each side exceeds MIN_SIZE. Create objects pause the simulation for the length of
 * the drag, and Stage objects are made static.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace WindowsGame2.Cursors
{
	public class CreateRect:CursorState
	{
		private Vector2 startPosition;
		private Vector2 endPosition;
        
        private CustomPhysicsSimulator simulator;

        ObjList.ObjType objType;

        /// <summary>
        /// Sides must be strictly larger than this, so a click or a thin drag makes nothing: a side
        /// of 7 is rejected, 8 is accepted.
        /// </summary>
        int MIN_SIZE = 7;

		public CreateRect(CustomPhysicsSimulator simulator,ObjList.ObjType objType)
		{
		    this.objType = objType;
            this.simulator = simulator;
			this.Texture = TextureManager.CreateRect;
		}

		public override void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth)
        {
            MouseState mousestate = Input.MouseState;
            if (mousestate.LeftButton == ButtonState.Pressed)
            {
                // The four branches put the corner at the smaller X and Y of the two points and
                // make the sizes positive. For example, start (100,100) and end (60,140) take the
                // third branch and draw at (60,100), sized 40x40. A drag with zero width or height
                // matches no branch and draws no preview.
                if (endPosition.X - startPosition.X> 0 && endPosition.Y - startPosition.Y > 0)
                {
                    sprite.Draw(TextureManager.Rect,new Rectangle((int)startPosition.X,
                                                                (int)startPosition.Y,
                                                                (int)(endPosition.X - startPosition.X),
                                                                (int)(endPosition.Y  - startPosition.Y)),
                           new Color(255,255,255,0.3f));
                }
                else if (endPosition.X - startPosition.X > 0 && endPosition.Y - startPosition.Y < 0)
                {
                    sprite.Draw(TextureManager.Rect, new Rectangle((int)startPosition.X,
                                                                (int)endPosition.Y,
                                                                (int)(endPosition.X - startPosition.X),
                                                                Math.Abs((int)(endPosition.Y - startPosition.Y))),
                           new Color(255, 255, 255, 0.3f));
                }
                else if (endPosition.X - startPosition.X < 0 && endPosition.Y - startPosition.Y > 0)
                {
                    sprite.Draw(TextureManager.Rect, new Rectangle((int)endPosition.X,
                                                                (int)startPosition.Y,
                                                                Math.Abs((int)(endPosition.X - startPosition.X)),
                                                                Math.Abs((int)(endPosition.Y - startPosition.Y))),
                           new Color(255, 255, 255, 0.3f));
                }else if (endPosition.X - startPosition.X < 0 && endPosition.Y - startPosition.Y < 0)
                {
                    sprite.Draw(TextureManager.Rect, new Rectangle((int)endPosition.X,
                                                                (int)endPosition.Y,
                                                                Math.Abs((int)(endPosition.X - startPosition.X)),
                                                                Math.Abs((int)(endPosition.Y - startPosition.Y))),
                           new Color(255, 255, 255, 0.3f));
                }
            }
            // The tool icon is drawn with its bottom-left corner at the mouse point.
            sprite.Draw(Texture, new Rectangle(Input.MouseState.X, Input.MouseState.Y - 60, 60, 60), Color.White);
        }

        public override void Update(Camera camera)
        {
            if (Input.MouseState.LeftButton == ButtonState.Pressed)
            {
                // This runs on every held frame, the press frame included, so on the release frame
                // endPosition still holds the last held point.
                endPosition = Input.MousePosition;
            }
            if (Input.MouseLeftButtonPress())
            {
                startPosition = Input.MousePosition;
                if (objType == ObjList.ObjType.Create)
                {
                    simulator.IsStop = true;
                }
            }else if (Input.MouseLeftButtonRelease())
            {
                if (objType == ObjList.ObjType.Create)
                {
                    simulator.IsStop = false;
                }
                // From here both points are world coordinates; Draw used them as screen
                // coordinates while the button was down.
                endPosition -= camera.Position;
                startPosition -= camera.Position;
                if ((int)Math.Abs(endPosition.X - startPosition.X) > MIN_SIZE
                    && (int)Math.Abs(endPosition.Y - startPosition.Y) > MIN_SIZE)
                {
                    // The centre is end minus half the drag vector, which is the midpoint of the
                    // two points: start (10,10) and end (50,30) give centre (30,20), width 40 and
                    // height 20.
                    Objs.Obj obj = new Objs.Rect((endPosition - (endPosition - startPosition) / 2),
                        Math.Abs((int)(endPosition.X - startPosition.X)),
                        Math.Abs((int)(endPosition.Y - startPosition.Y)),
                        TextureManager.Rect, simulator.Materials["ノーマル"], simulator,objType);
                    if (objType == ObjList.ObjType.Stage)
                    {
                        obj.Body.IsStatic = true;
                    }
                }
            }
        }
	}
}
