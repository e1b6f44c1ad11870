/*
 * Draws a push button whose released and pressed looks are nine-entry source rectangle arrays,
 * filled by Utility.SetRectangle from the shared inner and outer rectangles, with one Label child
 * centred on it. The constructor fills the arrays and calls Initialize, which creates the label
 * and subscribes Button_Resized once. Each resize refills the arrays for the new rectangle and
 * centres the label again.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using net.zalsatia.gui.view;
using net.zalsatia.gui.util;
using System;
using System.Collections.Generic;

namespace net.zalsatia.gui.control
{
    public class Button : AbstractButton
    {
        /// <summary>
        /// Dictionary key of the single child label; Button_Resized uses it to find the label
        /// again.
        /// </summary>
        private const String LABEL_NAME = "LABEL00001";

        protected Label label;
        protected Color foreColor;

        internal static Rectangle OUTER_RELEASE;
        internal static Rectangle OUTER_PRESSED;
        internal static Rectangle INNER_RELEASE;
        internal static Rectangle INNER_PRESSED;

        protected Point dst;
        private bool initialized = false;

        public Button(String name, String text, Rectangle rect, Color foreColor)
        {
            this.texture = ViewManager.DEFAULT_TEXTURE;
            this.name = name;
            this.text = text;
            this.foreColor = foreColor;

            release = new Rectangle[9];
            pressed = new Rectangle[9];
            dstRect = new Rectangle[9];

            // Both calls write into the same dstRect and dst, so the pressed fill leaves the last
            // values there; srcRect starts on the released set.
            Utility.SetRectangle(INNER_RELEASE, OUTER_RELEASE, rect, release, dstRect, ref dst);
            Utility.SetRectangle(INNER_PRESSED, OUTER_PRESSED, rect, pressed, dstRect, ref dst);
            srcRect = release;
            Initialize();
        }

        public override void Initialize()
        {
            base.Initialize();
            if (!initialized)
            {
                initialized = true;
                Size s = FontDraw.GetSize(text);
                // Centres the label relative to the button: for a button 120 wide and text 50
                // wide, labelx is 60 - 25 = 35.
                int labelx = this.Width / 2 - s.Width / 2;
                int labely = this.Height / 2 - s.Height / 2;
                controls = new Dictionary<string, Control>(1);
                controls.Add(LABEL_NAME, new Label(LABEL_NAME, text, new Point(labelx, labely), foreColor));
                Resized += new ResizeEventHandler(Button_Resized);
            }
        }

        private void Button_Resized(object sender, ResizeEventArgs e)
        {
            Utility.SetRectangle(INNER_RELEASE, OUTER_RELEASE, Rectangle, release, dstRect, ref dst);
            Utility.SetRectangle(INNER_PRESSED, OUTER_PRESSED, Rectangle, pressed, dstRect, ref dst);
            this.srcRect = release;
            Size s = FontDraw.GetSize(text);
            int labelx = this.Width / 2 - s.Width / 2;
            int labely = this.Height / 2 - s.Height / 2;
            controls[LABEL_NAME].X = labelx;
            controls[LABEL_NAME].Y = labely;
        }
    }
}
