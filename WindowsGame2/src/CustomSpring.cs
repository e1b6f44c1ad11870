/*
 * Wraps a physics spring so the game can keep it in a list and draw it. Draw handles only
 * LinearSpring. It converts both attach points from body to world coordinates with ToWorld, shifts
 * them by the camera position into screen space, and stretches the spring texture from one point
 * to the other.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Springs;

namespace WindowsGame2
{
    /// <summary>
    /// シュミレーターに追加したスプリングと、その描画。
    /// </summary>
    public class CustomSpring
    {
        /// <summary>
        /// Drawn height of the spring in pixels, whatever the texture's own height is.
        /// </summary>
        private const int THICKNESS = 10;

        private Spring spring;
        public Spring Spring
        {
            get { return spring; }
            set { spring = value; }
        }

        public CustomSpring(Spring spring)
        {
            this.spring = spring;
        }

        /// <summary>
        /// ボディ座標の点をワールド座標にする。
        /// </summary>
        public static Vector2 ToWorld(Body body, Vector2 point)
        {
            // Rotates the body-space point by the body rotation and then adds the body position,
            // which undoes CreateSpring.ToBody. Example: with rotation 0 and position (3,4), the
            // point (1,2) maps to (4,6).
            float cos = (float)Math.Cos(body.Rotation);
            float sin = (float)Math.Sin(body.Rotation);
            return body.Position + new Vector2(point.X * cos - point.Y * sin, point.X * sin + point.Y * cos);
        }

        /// <summary>
        /// 二つの取り付け位置の間にスプリングの画像を引き伸ばして描画する。
        /// </summary>
        public void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth, Camera camera)
        {
            LinearSpring linearSpring = spring as LinearSpring;
            if (linearSpring == null)
            {
                // Springs of other types stay wrapped but are not drawn.
                return;
            }
            Vector2 start = ToWorld(linearSpring.Body1, linearSpring.AttachPoint1) + camera.Position;
            Vector2 end = ToWorld(linearSpring.Body2, linearSpring.AttachPoint2) + camera.Position;
            Vector2 diff = end - start;
            Texture2D texture = TextureManager.Instanse().Spring;
            // The atan2 angle turns the texture's X axis from start toward end. The origin at the
            // texture's left edge and half height pins that point to start. The X scale stretches
            // the texture to exactly the span length, and the Y scale makes it THICKNESS pixels
            // tall. Example: a span of (30,40) with a 10-pixel-wide texture gives an angle of
            // about 0.93 rad and an X scale of 5.
            sprite.Draw(texture, start, null, Color.White,
                (float)Math.Atan2(diff.Y, diff.X),
                new Vector2(0, texture.Height / 2f),
                new Vector2(diff.Length() / texture.Width, (float)THICKNESS / texture.Height),
                effects, layerdepth);
        }
    }
}
