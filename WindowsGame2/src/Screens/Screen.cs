/*
 * Abstract base for screens driven by a ScreenManager: subclasses implement per-frame Update with
 * input and Draw with a sprite batch, and keep the manager reference set here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame2.Screens
{
    public abstract class Screen
    {
        public ScreenManager screenManager;

        public abstract void Update(InputState inputState);
        public abstract void Draw(SpriteBatch spriteBatch, SpriteEffects effects, float layerdepth);

        public Screen(ScreenManager screenManager)
        {
            this.screenManager = screenManager;
        }
    }
}
