/*
 * Game class that owns the screen list. Each frame it refreshes the shared input state, updates
 * every screen in order, and then applies the removals and additions that were queued during those
 * updates. It draws every screen inside one sprite batch. Screens change the list only through
 * RemoveScreen, ClearScreens and AddScreen, which queue the change so the list is not modified
 * while it is being iterated. The window is 1120 by 700 and starts with a title screen.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using WindowsGame2.Screens;

namespace WindowsGame2
{
    public class ScreenManager : Microsoft.Xna.Framework.Game
    {
        InputState inputState;
        SpriteBatch spriteBatch;
        TextureManager textureManager;
        GraphicsDeviceManager graphics;

        /// <summary>
        /// Both window dimensions derive from this: height 1 × 700 = 700, width 1.6 × 700 = 1120.
        /// </summary>
        static float SCREEN_BASE_SIZE = 700f;
        public static int SCREEN_HEIGHT = (int)(1 * SCREEN_BASE_SIZE);
        public static int SCREEN_WIDTH = (int)(1.6f * SCREEN_BASE_SIZE);

        List<Screen> screenList;
        List<Screen> addScreenList;
        List<Screen> removeScreenList;

        public ScreenManager()
        {
            Window.Title = "ActionPhysics";

            //画面を閉じると同時にゲームプロセスをキルする
            Exiting += (sender, e) =>
            {
                Dispose();
                // Process.Kill ends every thread still running in the process along with the
                // window.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            };
            
            graphics = new GraphicsDeviceManager(this);
            this.screenList = new List<Screen>();
            this.addScreenList = new List<Screen>();
            this.removeScreenList = new List<Screen>();
            Content.RootDirectory = "Content";
            this.textureManager = TextureManager.Instanse();
            this.inputState = InputState.Instanse();
            // Back buffer size is taken from the static dimensions; Camera uses the same values to
            // centre the player.
            graphics.PreferredBackBufferHeight = SCREEN_HEIGHT;
            graphics.PreferredBackBufferWidth = SCREEN_WIDTH;
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            this.spriteBatch = new SpriteBatch(GraphicsDevice);

            // Textures are loaded before the first screen is built, so screens can use them.
            this.textureManager.LoadTexture(Content);

            // Added directly rather than queued, since no update loop is iterating the list yet.
            this.screenList.Add(new TitleScreen(this));
        }

        protected override void UnloadContent()
        {
        }

        public void RemoveScreen(Screen screen)
        {
            this.removeScreenList.Add(screen);
        }

        /// <summary>
        /// Queues every current screen for removal; a screen queued by AddScreen in the same frame
        /// survives, because additions are applied after removals.
        /// </summary>
        public void ClearScreens()
        {
            foreach (Screen screen in this.screenList)
            {
                this.removeScreenList.Add(screen);
            }
        }

        public void AddScreen(Screen screen)
        {
            this.addScreenList.Add(screen);
        }

        protected override void Update(GameTime gameTime)
        {
            // Input is refreshed first so every screen sees the same frame's state.
            this.inputState.Update();
            foreach (Screen screen in this.screenList)
            {
                screen.Update(this.inputState);
            }

            // Removals run before additions, so a screen that is removed and re-added in the same
            // frame ends up present, at the end of the list.
            foreach (Screen screen in this.removeScreenList)
            {
                this.screenList.Remove(screen);
            }
            this.removeScreenList.Clear();

            foreach (Screen screen in this.addScreenList)
            {
                this.screenList.Add(screen);
            }

            this.addScreenList.Clear();

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            
            // All screens draw in one batch in list order, so later screens draw over earlier
            // ones.
            this.spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            foreach (Screen screen in this.screenList)
            {
                screen.Draw(this.spriteBatch, SpriteEffects.None, 1.0f);
            }
            this.spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
