/*
 * A button drawn from the single source rectangles PAGE_RELEASE and PAGE_PRESSED and placed at a
 * given point; its one destination rectangle follows the control's rectangle after each resize.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using net.zalsatia.gui.view;

namespace net.zalsatia.gui.control
{
    public class PageButton : AbstractButton
    {
        internal static Rectangle PAGE_RELEASE; 
        internal static Rectangle PAGE_PRESSED; 

        public PageButton(String name, Point pos)
        {
            this.name = name;
            this.texture = ViewManager.DEFAULT_TEXTURE;

            // The width comes from the released image, and the height starts at 0 until a resize
            // rewrites dstRect[0].
            Rectangle rect = new Rectangle(pos.X, pos.Y, PAGE_RELEASE.Width, 0);

            this.release = new Rectangle[] { PAGE_RELEASE };
            this.pressed = new Rectangle[] { PAGE_PRESSED };
            this.dstRect = new Rectangle[] { rect };
            this.srcRect = release;
            this.Resized += new ResizeEventHandler(resized);
            Initialize();
        }

        protected void resized(object sender, ResizeEventArgs e)
        {
            // The destination kept in the array follows the control's new rectangle.
            dstRect[0] = this.rectangle;
        }
    }
}
