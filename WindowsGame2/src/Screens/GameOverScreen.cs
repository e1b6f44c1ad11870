/*
 * Game-over screen with a zero-gravity simulator of its own that holds two buttons: retry and
 * stage select. Update tints a button yellow while the mouse is over its geometry and runs its
 * PressEvent on a fresh left click; the other button goes back to white. Retry clears all screens
 * and rebuilds a GameScreen for the same stage path with a new status screen. The other button
 * returns to stage selection.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;

namespace WindowsGame2.Screens
{
    public class GameOverScreen : Screen
    {
        private CustomPhysicsSimulator simulator;
        private List<Button> buttons;
        private GameScreen gameScreen;

        public GameOverScreen(ScreenManager screenManager, GameScreen gameScreen) : base(screenManager)
        {
            this.gameScreen = gameScreen;
            // The simulator is only drawn here and never stepped; it just holds the button bodies.
            simulator = new CustomPhysicsSimulator(Vector2.Zero);

            buttons = new List<Button>();
            buttons.Add(new Button(new Vector2(300, 640), 200, 100, 1, TextureManager.Instanse().Btnretry, Color.White, simulator, ObjList.ObjType.Stage,
            delegate()
            {
                screenManager.ClearScreens();
                GameStatusScreen newgamestatusscreen = new GameStatusScreen(screenManager);
                // The game screen is added before its status screen, and both share one
                // GameStatusScreen, whose Time and Thread GameScreen uses.
                screenManager.AddScreen(new GameScreen(screenManager,newgamestatusscreen,gameScreen.Path));
                screenManager.AddScreen(newgamestatusscreen);
            }));
            buttons.Add(new Button(new Vector2(ScreenManager.SCREEN_WIDTH - 300, 640), 200, 100, 1, TextureManager.Instanse().BtnStage, Color.White, simulator, ObjList.ObjType.Stage,
            delegate()
            {
                screenManager.ClearScreens();
                screenManager.AddScreen(new StageSelectScreen(screenManager));
            }));
        }

        public override void Draw(SpriteBatch spriteBatch, SpriteEffects effects, float layerdepth)
        {
            spriteBatch.Draw(TextureManager.Instanse().GameOver,new Vector2(65, 5),Color.White);
            simulator.ObjsDraw(spriteBatch, effects, layerdepth, new Camera());
            spriteBatch.Draw(TextureManager.Instanse().Point, new Rectangle((int)InputState.Instanse().MousePosition.X, (int)InputState.Instanse().MousePosition.Y, 40, 40), Color.White);
        }

        public override void Update(InputState inputState)
        {
            foreach (Button button in buttons)
            {
                // The mouse position is tested as is, with no camera offset, since these buttons
                // sit in screen coordinates.
                if (button.Rect.Geom.Collide(inputState.MousePosition))
                {
                    button.Rect.Color = Color.Yellow;
                    if (inputState.MouseLeftButtonPress())
                    {
                        button.PressEvent();
                    }
                }
                else
                {
                    button.Rect.Color = Color.White;
                }
            }
        }
    }
}
