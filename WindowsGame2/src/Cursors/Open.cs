/*
 * Hand state for the idle open hand: marks the hand geometry as a sensor and draws a 45x45
 * open-hand icon centred on the mouse, while Update does nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics.Collisions;

namespace WindowsGame2.Cursors
{
    public class Open : HandState
    {
        TextureManager cTextureManager;
        InputState input = InputState.Instanse();

        public Open(TextureManager cTextureManager, Geom geom)
        {
            geom.IsSensor = true;
            this.cTextureManager = cTextureManager;
        }

        public override void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth)
        {
            // Positioned from the raw mouse state, in screen coordinates, so the camera offset
            // does not affect it.
            sprite.Draw(cTextureManager.Open, new Rectangle
                    (input.MouseState.X - 22, input.MouseState.Y - 22, 45, 45),
                    Color.White);
        }

        public override void Update(Camera camera)
        {
        }
    }
}
