/*
 * A button whose released and pressed looks are two 13x13 regions of the shared default texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using net.zalsatia.gui.view;

namespace net.zalsatia.gui.control
{
    public class UpButton : AbstractButton
    {
        internal static Rectangle UP_RELEASE = new Rectangle(15, 292, 13,13 );
        internal static Rectangle UP_PRESSED = new Rectangle(15, 309, 13, 13);

        /// <summary>
        /// Places one destination piece at the local origin, sized like the pressed region, and
        /// shows the released look first. Calling Initialize makes the bounding rectangle
        /// (0,0,13,13). Every instance gets the same name.
        /// </summary>
        public UpButton()
        {
            name = "UP00001";
            texture = ViewManager.DEFAULT_TEXTURE;
            Rectangle r = new Rectangle(0, 0, UpButton.UP_PRESSED.Width,UpButton.UP_PRESSED.Height);
            release = new Rectangle[]{ UpButton.UP_RELEASE };
            pressed = new Rectangle[] { UpButton.UP_PRESSED };
            dstRect = new Rectangle[] { r };
            srcRect = release;
            Initialize();
            
        }
        

    }
}
