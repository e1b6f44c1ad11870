/*
 * Shown when a stage is cleared. It pauses the game screen, records the clear time as the stage's
 * best time when it beats the stored one, and offers retry and stage-select buttons. The buttons
 * live in a private zero-gravity simulator used only for drawing and hit tests. Update highlights
 * the button under the pointer and runs its action on a fresh left click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using WindowsGame2.Objs;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame2.SaveDatas;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame2.Screens
{
    public class GoalScreen:Screen
    {
        SaveData saveData;
        TimeSpan time;

        List<Button> buttons;
        CustomPhysicsSimulator simulator;

        public GoalScreen(ScreenManager screenManager, TimeSpan time,string path,GameScreen gameScreen)
            : base(screenManager)
        {
            // Stops the game screen from updating while this screen is up; retry and stage-select
            // replace it anyway.
            gameScreen.IsUpdate = false;
            saveData = new SaveData();
            saveData.LoadTime(path);

            simulator = new CustomPhysicsSimulator(Vector2.Zero);
            buttons = new List<Button>();
            // Retry clears all screens and rebuilds a GameScreen from the same stage path. The new
            // status screen is created first so the GameScreen can be given it, and it is added
            // after the GameScreen.
            buttons.Add(new Button(new Vector2(300, ScreenManager.SCREEN_HEIGHT - 60), 200, 100, 1, TextureManager.Instanse().Btnretry, Color.White, simulator, ObjList.ObjType.UI, () => { screenManager.ClearScreens(); GameStatusScreen gameStatusScreen = new GameStatusScreen(screenManager); screenManager.AddScreen(new GameScreen(screenManager, gameStatusScreen, gameScreen.Path)); screenManager.AddScreen(gameStatusScreen); }));
            buttons.Add(new Button(new Vector2(ScreenManager.SCREEN_WIDTH-300, ScreenManager.SCREEN_HEIGHT - 60), 200, 100, 1, TextureManager.Instanse().BtnStage, Color.White, simulator, ObjList.ObjType.UI, () => {screenManager.ClearScreens(); screenManager.AddScreen(new StageSelectScreen(screenManager)); }));

            this.time = time;

            // A stored 0:00.00 counts as no record yet, so any time is saved.
            if (saveData.Min == 0 && saveData.Sec == 0 && saveData.MSec == 0)
            {
                saveData.SaveTime(path, time.Minutes, time.Seconds, time.Milliseconds / 10);
            }
            // Compares minutes, then seconds, then hundredths (milliseconds / 10), and saves only
            // a strictly faster time; e.g. a stored 1:05.30 against 1:05.12 reaches the last test
            // and saves.
            if (time.Minutes < saveData.Min)
            {
                saveData.SaveTime(path, time.Minutes, time.Seconds, time.Milliseconds / 10);
            }
            else if(time.Minutes == saveData.Min)
            {
                if(time.Seconds < saveData.Sec)
                {
                    saveData.SaveTime(path, time.Minutes, time.Seconds, time.Milliseconds / 10);
                }
                else if(time.Seconds == saveData.Sec)
                {
                    if(time.Milliseconds/10 < saveData.MSec)
                    {
                        saveData.SaveTime(path, time.Minutes, time.Seconds, time.Milliseconds / 10);
                    }
                }
            }
        }

        public override void Update(InputState inputState)
        {
            foreach (Button button in buttons)
            {
                // Buttons not under the pointer are reset to white every frame, so the yellow
                // highlight follows the mouse.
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

        public override void Draw(SpriteBatch spriteBatch, SpriteEffects effects, float layerdepth)
        {
            simulator.ObjsDraw(spriteBatch, effects, layerdepth, new Camera());
            spriteBatch.Draw(TextureManager.Instanse().StageClear, new Vector2(65, 10), Color.White);
            spriteBatch.Draw(TextureManager.Instanse().Point, new Rectangle((int)InputState.Instanse().MousePosition.X, (int)InputState.Instanse().MousePosition.Y, 40, 40), Color.White);
        }
    }
}
