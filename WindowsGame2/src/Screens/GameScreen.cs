/*
 * Runs one stage of play. The constructor loads the stage file at loadPath into a gravity
 * simulator through SaveData and then wires the player, camera and cursor to it. Each Update steps
 * the goal, camera and cursor, then steps the player and the physics unless the simulator is
 * stopped. A goal or a death aborts the status screen's thread, and a goal also pushes a
 * GoalScreen. A run loaded from test.bin is an editor test: its goal is disabled, Escape does
 * nothing, and a right click returns to the editor with the same data.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using WindowsGame2.Objs;
using WindowsGame2.Cursors;
using WindowsGame2.SaveDatas;

namespace WindowsGame2.Screens
{
    public class GameScreen : Screen
    {
        private GameCursor cursor;
        private CustomPhysicsSimulator simulator;
        private Player player;
        private TextureManager textureManager;
        private Camera camera;
        private SaveData saveData;
        private GameStatusScreen gameStatusScreen;
        private bool isUpdate = true;
        public bool IsUpdate
        {
            get { return isUpdate; }
            set { isUpdate = value; }
        }

        private string path;
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// Set only when the load path is exactly test.bin.
        /// </summary>
        public bool isTest;

        public GameScreen(ScreenManager screenManager, GameStatusScreen gameStatusScreen, string loadPath) : base(screenManager)
        {
            path = loadPath;
            this.gameStatusScreen = gameStatusScreen;
            simulator = new CustomPhysicsSimulator(new Vector2(0, 9.8f));
            saveData = new SaveData();
            saveData.Load(simulator, loadPath,screenManager);
            simulator.Goal.ScreenManager = screenManager;
            if (loadPath.Equals("test.bin"))
            {
                isTest = true;
                simulator.Goal.IsUpdate = false;
            }
            // Play starts unpaused, whatever state loading left.
            simulator.IsStop = false;
            textureManager = TextureManager.Instanse();
            player = simulator.Player;
            player.GameScreen = this;
            camera = new Camera(player);
            cursor = new GameCursor(player, simulator);
        }

        public override void Update(InputState input)
        {
            // Death is latched into isUpdate, so play stays halted even if IsDead is cleared
            // later.
            if (player.IsDead)
            {
                isUpdate = false;
            }

            if (isUpdate && !player.IsDead)
            {
                
                simulator.Goal.Update();
                camera.Update(player);
                cursor.Update(camera);
                if (!simulator.IsStop)
                {
                    player.Update();
                    // The simulation advances a fixed 0.1 per frame, not by elapsed time.
                    simulator.Update(0.1f);
                }

                if (simulator.Goal.IsGoaled)
                {
                    gameStatusScreen.Thread.Abort();
                    // The status screen's elapsed time and this stage's path go to the GoalScreen.
                    screenManager.AddScreen(new GoalScreen(screenManager, gameStatusScreen.Time, path, this));
                }
            }else {
                gameStatusScreen.Thread.Abort();
            }
            

            if (input.MouseRightButtonPress() && isTest)
            {
                screenManager.ClearScreens();
                screenManager.AddScreen(new StageEditScreen(screenManager, saveData));
            }

            // Escape ends a normal run as a loss: it pushes a GameOverScreen and marks the player
            // dead, which halts play from the next Update on.
            if (input.IsKeyPress(Keys.Escape) && !player.IsDead && !simulator.Goal.IsGoaled && !isTest)
            {
                screenManager.AddScreen(new GameOverScreen(screenManager, this));
                player.IsDead = true;
            }


        }

        public override void Draw(SpriteBatch spriteBatch, SpriteEffects effects,float layerdepth)
        {
            simulator.ObjsDraw(spriteBatch, SpriteEffects.None, 1f, camera);
            simulator.SpringsDraw(spriteBatch, SpriteEffects.None, 1f, camera);
            // The cursor is hidden once play has stopped.
            if (isUpdate)
            {
                cursor.Draw(spriteBatch, SpriteEffects.None, 5f, camera);
            }
        }
    }
}
