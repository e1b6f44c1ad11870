/*
 * A hand cursor look that paints the clench texture centred on the mouse. Building it turns the
 * given geometry back into a solid, non-sensor one so it collides again; its Update does nothing.
 */
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace WindowsGame2.Cursors
{
	public class Clench:HandState
	{
		private TextureManager cTextureManager;
        private InputState input = InputState.Instanse();
		public Clench(TextureManager cTextureManager, Geom geom)
		{
			geom.IsSensor = false;
			this.cTextureManager = cTextureManager;
			Texture = cTextureManager.Clench;
		}


        public override void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth)
		{
			// The 40x40 box shifted by 20 pixels each way centres the texture on the mouse point.
			sprite.Draw(Texture, new Rectangle(input.MouseState.X - 20, input.MouseState.Y - 20, 40, 40), Color.White);
		}

        public override void Update(Camera camera)
        {
        }
	}
}
