/*
 * Abstract base for hand cursor looks, such as Clench: it carries the texture to paint and
 * requires a per-frame Draw and a camera-aware Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame2.Cursors
{
	public abstract class HandState
	{
		private Texture2D texture;

        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }

		public abstract void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth);

		public abstract void Update(Camera camera);
	}
}
