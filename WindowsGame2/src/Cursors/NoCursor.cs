/*
 * A cursor state that does nothing: Draw paints nothing and Update reads no input, so selecting it
 * hides the cursor and turns off editing by the cursor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Springs;

namespace WindowsGame2.Cursors
{
    /// <summary>
    /// Unlike Delete, it holds no body or geom, so it adds nothing to the simulator.
    /// </summary>
    public class NoCursor : CursorState
    {
        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="effects"></param>
        /// <param name="layerdepth"></param>
        public override void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth)
        {
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="camera"></param>
        public override void Update(Camera camera)
        {
        }
    }
}
