/*
 * Draws a Button and then draws an extra image at irect, given relative to the button, clipped to
 * the parent rectangle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace net.zalsatia.gui.control.extends
{
    public class ImagedButton : Button
    {
        protected Texture2D image;
        protected Rectangle irect;

        public Texture2D Image
        {
            get { return image; }
            set { image = value; }
        }

        public ImagedButton(String name, String text, Rectangle rect, Color foreColor, Texture2D image, Rectangle imageRect) : base(name, text, rect, foreColor)
        {
            this.image = image;
            irect = imageRect;
        }

        public override void Draw(SpriteBatch batch, Rectangle parent, Point offset)
        {
            base.Draw(batch, parent, offset);
            // Source and destination have the same size and the source starts at the image's
            // top-left corner, so image pixels are drawn one to one.
            Rectangle r = irect;
            r.X += (this.X + offset.X);
            r.Y += (this.Y + offset.Y);
            // whole keeps the unclipped rectangle, and each edge check trims r by its overhang,
            // e.g. parent top 100 with r top 90 and height 40 gives Y 100, height 30 and source Y
            // 10.
            Rectangle whole = r;
            if (parent.Top > r.Top)
            {
                int up = parent.Top - r.Top;
                r.Height -= up;
                r.Y += up;
            }
            if (parent.Bottom < r.Bottom)
                r.Height += (parent.Bottom - r.Bottom);

            if (parent.Left > r.Left)
            {
                int left = parent.Left - r.Left;
                r.Width -= left;
                r.X += left;
            }
            if (parent.Right < r.Right)
                r.Width += (parent.Right - r.Right);

            // The source is cut by the same amounts as the unclipped rectangle, so the part of the
            // image left inside the parent area stays where it was.
            batch.Draw(image, r, new Rectangle(r.X - whole.X, r.Y - whole.Y, r.Width, r.Height), Color.White);
        }
    }
}
