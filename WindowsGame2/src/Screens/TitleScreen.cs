/*
 * The title screen: two buttons lead to stage selection and to the stage editor. Each turns yellow
 * under the mouse and fires on a left click. The buttons are drawn through a simulator with no
 * gravity that only holds their objects, then the title image, then a pointer at the mouse.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame2.Screens
{
    public class TitleScreen : Screen
    {
        CustomPhysicsSimulator simulator;
        List<Button> buttons;
        public TitleScreen(ScreenManager screenManager)
            : base(screenManager)
        {
            // Zero gravity; this screen never steps the simulator, which serves only as the
            // container that ObjsDraw walks.
            simulator = new CustomPhysicsSimulator(Vector2.Zero);

            buttons = new List<Button>();
            buttons.Add( new Button
                    (new Vector2(300, ScreenManager.SCREEN_HEIGHT - 170),300,150,1,TextureManager.Instanse().Btngame,Color.White,simulator,
                    ObjList.ObjType.Create,delegate
                        {
                            // The title screen is removed before the next screen is added, so the
                            // manager never holds both.
                            screenManager.RemoveScreen(this);
                            screenManager.AddScreen(new StageSelectScreen(screenManager));
                        }
                    ));
            buttons.Add(new Button
                   (new Vector2(ScreenManager.SCREEN_WIDTH - 300, ScreenManager.SCREEN_HEIGHT - 170), 300, 150, 1, TextureManager.Instanse().Btnedit, Color.White, simulator,
                    ObjList.ObjType.Create, delegate
                         {
                             screenManager.RemoveScreen(this);
                             screenManager.AddScreen(new StageEditScreen(screenManager));
                         }));

        }

        public override void Update(InputState input)
        {
            foreach (Button b in buttons)
            {
                // The colour is reset on every update, so a button stays yellow only while the
                // mouse is over it.
                if (b.Rect.Geom.Collide(input.MousePosition))
                {
                    b.Rect.Color = Color.Yellow;
                    if (input.MouseLeftButtonPress())
                    {
                        b.PressEvent.Invoke();
                    }
                }
                else
                {
                    b.Rect.Color = Color.White;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch, SpriteEffects effects, float layerdepth)
        {
            // The buttons are not drawn one by one; drawing the simulator's objects shows them.
            simulator.ObjsDraw(spriteBatch, effects, layerdepth, new Camera());

            spriteBatch.Draw(TextureManager.Instanse().Title,
               new Vector2(270, 100),
               Color.White);

            spriteBatch.Draw(TextureManager.Instanse().Point,
                new Rectangle(
                    (int)InputState.Instanse().MousePosition.X,
                   (int)InputState.Instanse().MousePosition.Y,
                    40,
                    40
                    ),
               Color.White);
        }
    }
}
