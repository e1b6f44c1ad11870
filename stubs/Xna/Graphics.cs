// Stand-in for XNA 3.1 (which can't be had here): textures, fonts and a SpriteBatch that draw
// with System.Drawing into the window's back buffer. Not a renderer: just enough for the project.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode { None, AlphaBlend, Additive }
    public enum SpriteSortMode { Deferred, Immediate, Texture, BackToFront, FrontToBack }
    public enum SaveStateMode { None, SaveState }
    [Flags] public enum SpriteEffects { None = 0, FlipHorizontally = 1, FlipVertically = 2 }
    public enum TextureUsage { None, AutoGenerateMipMap, Linear, Tiled }
    public enum SurfaceFormat { Color, Bgr32, Unknown }

    /// <summary>The device: a back buffer bitmap that the window shows after each Draw.</summary>
    public class GraphicsDevice : IDisposable
    {
        internal Bitmap BackBuffer;
        internal System.Drawing.Graphics Surface;

        public GraphicsDevice(int width, int height)
        {
            BackBuffer = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format32bppArgb);
            Surface = System.Drawing.Graphics.FromImage(BackBuffer);
        }

        internal void Resize(int width, int height)
        {
            Surface.Dispose();
            BackBuffer.Dispose();
            BackBuffer = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            Surface = System.Drawing.Graphics.FromImage(BackBuffer);
        }

        public void Clear(Color color)
        {
            Surface.Clear(System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B));
        }

        public void Dispose()
        {
            Surface.Dispose();
            BackBuffer.Dispose();
        }
    }

    public class Texture2D : IDisposable
    {
        internal Bitmap Bitmap;

        internal Texture2D(Bitmap bitmap) { Bitmap = bitmap; }

        /// <summary>
        /// The device, level count, usage and format are ignored. The bitmap is always one 32-bit
        /// ARGB level, so SetData expects four bytes a pixel whatever format is named.
        /// </summary>
        public Texture2D(GraphicsDevice device, int width, int height, int numberLevels, TextureUsage usage, SurfaceFormat format)
        {
            Bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        }

        public int Width { get { return Bitmap.Width; } }
        public int Height { get { return Bitmap.Height; } }

        /// <summary>Bytes are BGRA, four to a pixel, rows from the top, as XNA's SurfaceFormat.Color.</summary>
        public void SetData<T>(T[] data) where T : struct
        {
            byte[] bytes = data as byte[];
            if (bytes == null)
            {
                bytes = new byte[Buffer.ByteLength(data)];
                Buffer.BlockCopy(data, 0, bytes, 0, bytes.Length);
            }
            BitmapData locked = Bitmap.LockBits(new System.Drawing.Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < Height; y++)
            {
                Marshal.Copy(bytes, y * Width * 4, locked.Scan0 + y * locked.Stride, Width * 4);
            }
            Bitmap.UnlockBits(locked);
        }

        public void Dispose() { Bitmap.Dispose(); }
    }

    /// <summary>A System.Drawing font read from a .spritefont description (FontName, Size, Style).</summary>
    public class SpriteFont
    {
        internal readonly Font Font;
        private static readonly System.Drawing.Graphics measure = System.Drawing.Graphics.FromImage(new Bitmap(1, 1));

        internal SpriteFont(Font font) { Font = font; }

        internal static SpriteFont FromFile(string path)
        {
            // Only FontName, Size and Style are read. Spacing and character regions in the
            // description are ignored, so any character the system font can show is drawn. XNA
            // throws for characters outside the regions unless a DefaultCharacter is set.
            XElement asset = XDocument.Load(path).Root.Element("Asset");
            FontStyle style = FontStyle.Regular;
            string styleText = (string)asset.Element("Style") ?? "Regular";
            if (styleText.Contains("Bold")) style |= FontStyle.Bold;
            if (styleText.Contains("Italic")) style |= FontStyle.Italic;
            float size = float.Parse((string)asset.Element("Size"), System.Globalization.CultureInfo.InvariantCulture);
            return new SpriteFont(new Font((string)asset.Element("FontName"), size, style, GraphicsUnit.Point));
        }

        public int LineSpacing { get { return (int)Math.Ceiling(Font.GetHeight(measure)); } }

        public Vector2 MeasureString(string text)
        {
            lock (measure)
            {
                SizeF size = measure.MeasureString(text, Font, PointF.Empty, StringFormat.GenericTypographic);
                return new Vector2(size.Width, Math.Max(size.Height, LineSpacing));
            }
        }
    }

    public class SpriteBatch : IDisposable
    {
        private readonly GraphicsDevice device;
        private System.Drawing.Graphics g;

        public SpriteBatch(GraphicsDevice graphicsDevice) { device = graphicsDevice; }

        public GraphicsDevice GraphicsDevice { get { return device; } }

        public void Begin() { Begin(SpriteBlendMode.AlphaBlend); }
        /// <summary>
        /// The blend, sort and state modes are ignored and nothing is queued: each sprite is
        /// alpha-blended onto the back buffer as Draw is called. So layerDepth and XNA's sorting at
        /// End have no effect, and a second Begin without End does not throw as it does in XNA.
        /// </summary>
        public void Begin(SpriteBlendMode blendMode) { g = device.Surface; }
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode) { Begin(blendMode); }
        public void End() { g = null; }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Draw(texture, position, null, color, 0f, Vector2.Zero, Vector2.One, SpriteEffects.None, 0f);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color)
        {
            Draw(texture, position, sourceRectangle, color, 0f, Vector2.Zero, Vector2.One, SpriteEffects.None, 0f);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            Draw(texture, destinationRectangle, null, color, 0f, Vector2.Zero, SpriteEffects.None, 0f);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color)
        {
            Draw(texture, destinationRectangle, sourceRectangle, color, 0f, Vector2.Zero, SpriteEffects.None, 0f);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Draw(texture, position, sourceRectangle, color, rotation, origin, new Vector2(scale), effects, layerDepth);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            Rectangle src = sourceRectangle ?? new Rectangle(0, 0, texture.Width, texture.Height);
            Paint(texture, src, position, scale, color, rotation, origin, effects);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects, float layerDepth)
        {
            Rectangle src = sourceRectangle ?? new Rectangle(0, 0, texture.Width, texture.Height);
            if (src.Width == 0 || src.Height == 0) return;
            Vector2 scale = new Vector2((float)destinationRectangle.Width / src.Width, (float)destinationRectangle.Height / src.Height);
            Paint(texture, src, new Vector2(destinationRectangle.X, destinationRectangle.Y), scale, color, rotation, origin, effects);
        }

        /// <summary>Draws the source part of the texture so that its origin (in source pixels) lands
        /// on the position, scaled, then turned by the rotation about that point, tinted by the colour.</summary>
        private void Paint(Texture2D texture, Rectangle src, Vector2 position, Vector2 scale, Color color, float rotation, Vector2 origin, SpriteEffects effects)
        {
            if (g == null) throw new InvalidOperationException("Begin must be called before Draw.");
            if (texture == null) throw new ArgumentNullException("texture");
            if (color.A == 0 || scale.X == 0f || scale.Y == 0f) return;
            GraphicsState state = Place(position, rotation, origin,
                new Vector2(scale.X * ((effects & SpriteEffects.FlipHorizontally) != 0 ? -1 : 1),
                            scale.Y * ((effects & SpriteEffects.FlipVertically) != 0 ? -1 : 1)));
            System.Drawing.Rectangle dst = new System.Drawing.Rectangle(0, 0, src.Width, src.Height);
            using (ImageAttributes attributes = Tint(color))
            {
                g.DrawImage(texture.Bitmap, dst, src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, attributes);
            }
            g.Restore(state);
        }

        /// <summary>Sets the transform so that the origin lands on the position, scaled, then turned
        /// about that point; returns the state to restore.</summary>
        private GraphicsState Place(Vector2 position, float rotation, Vector2 origin, Vector2 scale)
        {
            GraphicsState state = g.Save();
            g.TranslateTransform(position.X, position.Y);
            if (rotation != 0f) g.RotateTransform(MathHelper.ToDegrees(rotation));
            g.ScaleTransform(scale.X, scale.Y);
            g.TranslateTransform(-origin.X, -origin.Y);
            return state;
        }

        private static ImageAttributes Tint(Color color)
        {
            ImageAttributes attributes = new ImageAttributes();
            if (color != Color.White)
            {
                ColorMatrix matrix = new ColorMatrix();
                matrix.Matrix00 = color.R / 255f;
                matrix.Matrix11 = color.G / 255f;
                matrix.Matrix22 = color.B / 255f;
                matrix.Matrix33 = color.A / 255f;
                attributes.SetColorMatrix(matrix);
            }
            return attributes;
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            DrawString(spriteFont, text, position, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            DrawString(spriteFont, text, position, color, rotation, origin, new Vector2(scale), effects, layerDepth);
        }

        /// <summary>
        /// The effects and layerDepth arguments are ignored, so text is never flipped, unlike in
        /// XNA.
        /// </summary>
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            if (g == null) throw new InvalidOperationException("Begin must be called before DrawString.");
            GraphicsState state = Place(position, rotation, origin, scale);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            using (SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B)))
            {
                g.DrawString(text, spriteFont.Font, brush, PointF.Empty, StringFormat.GenericTypographic);
            }
            g.Restore(state);
        }

        public void Dispose() { }
    }
}
