/*
 * Builds XNA textures from GDI+ drawings: text, outlined and filled ellipses and boxes, and solid
 * or dotted lines. Each public overload turns its color argument into a System.Drawing.Color and
 * makes a pen or brush. It then draws onto a 32-bit ARGB bitmap of the needed size and copies the
 * pixels into a new Texture2D through BmpToTexture2D. Initialize must run first: it stores the
 * device used to create textures and a window Graphics used to measure text. Every entry point
 * throws InvalidOperationException until then, most of them at once.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace net.zalsatia.gui.util
{
    /// <summary>
    /// テキストやテクスチャを作成するユーティリティクラス。
    /// </summary>
    public static class SpriteGenerator
    {
        // デフォルトのフォント
        private static readonly Font DEFAULT_FONT = new Font("MS UI Gothic", 9.5f);

        /// <summary>
        /// Device that owns every texture made here; set once by Initialize.
        /// </summary>
        private static GraphicsDevice grahicsDevice;

        /// <summary>
        /// GDI+ Graphics for the window handle given to Initialize; used only to measure text.
        /// </summary>
        private static System.Drawing.Graphics grahics;

        private static Boolean initialized = false;

        /// <summary>
        /// 初期化メソッド。最初に必ず呼ぶ。
        /// </summary>
        /// <param name="device">ゲームのグラフィックデバイス。graphics.GraphicsDeviceで取得できる。</param>
        /// <param name="hwnd">ウィンドウのハンドル。Form.Handleで取得できる。</param>
        public static void Initialize(GraphicsDevice device, IntPtr hwnd)
        {
            // Repeat calls return here, so a device or window handle passed later is ignored and
            // the first pair stays in use.
            if (initialized)
            {
                return;
            }

            SpriteGenerator.grahicsDevice = device;
            // Text is measured against this window's Graphics, not against the bitmap it is later
            // drawn on.
            SpriteGenerator.grahics = System.Drawing.Graphics.FromHwnd(hwnd);
            initialized = true;
        }

        /// <summary>
        /// フォントを指定してテクスチャを作る。
        /// 大きさはフォントに合わせて自動でリサイズされる。
        /// </summary>
        /// <param name="text">テクスチャを作成する文字。</param>
        /// <param name="argb">文字に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateFont(char text, Int32 argb)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            // FromArgb(int) reads alpha from the top byte, then red, green and blue. For example,
            // unchecked((int)0xFF00FF00) is opaque green. Any color with alpha 0x80 or more is a
            // negative Int32.
            System.Drawing.Color color = System.Drawing.Color.FromArgb(argb);
            // A single char is drawn as a one-character string in the default font.
            return SpriteGenerator.CreateFont(text.ToString(), DEFAULT_FONT, color);
        }

        /// <summary>
        /// フォントを指定してテクスチャを作る。
        /// 大きさはフォントに合わせて自動でリサイズされる。
        /// </summary>
        /// <param name="text">テクスチャを作成する文字列。</param>
        /// <param name="argb">文字に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateFont(String text, Int32 argb)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            // Same as the char overload but for whole strings. The default font is shared by these
            // overloads and is never disposed.
            System.Drawing.Color color = System.Drawing.Color.FromArgb(argb);
            return SpriteGenerator.CreateFont(text, DEFAULT_FONT, color);
        }

        /// <summary>
        /// フォントを指定してテクスチャを作る。
        /// 大きさはフォントに合わせて自動でリサイズされる。
        /// </summary>
        /// <param name="text">テクスチャを作成する文字列。</param>
        /// <param name="alpha">文字に付けたい色のα値。</param>
        /// <param name="red">文字に付けたい色の赤値。</param>
        /// <param name="green">文字に付けたい色の緑値。</param>
        /// <param name="blue">文字に付けたい色の青値。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateFont(String text, Int32 alpha, Int32 red, Int32 green, Int32 blue)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            // FromArgb with four components throws ArgumentException if any of them lies outside 0
            // to 255.
            System.Drawing.Color color = System.Drawing.Color.FromArgb(alpha, red, green, blue);
            return SpriteGenerator.CreateFont(text, DEFAULT_FONT, color);
        }

        /// <summary>
        /// フォントを指定してテクスチャを作る。
        /// 大きさはフォントに合わせて自動でリサイズされる。
        /// </summary>
        /// <param name="text">テクスチャを作成する文字列。</param>
        /// <param name="familyName">文字に指定したいフォント名。</param>
        /// <param name="emSize">文字に指定したいフォントの大きさ。</param>
        /// <param name="argb">文字に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateFont(String text, String familyName, int emSize, Int32 argb)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            System.Drawing.Color color = System.Drawing.Color.FromArgb(argb);
            // The font lives only for this call; the text is drawn and copied into the texture
            // before the font is disposed. emSize is an int here, so sizes such as 9.5 cannot be
            // given.
            using (Font font = new Font(familyName, emSize))
            {
                return SpriteGenerator.CreateFont(text, font, color);
            }
        }

        /// <summary>
        /// フォントを指定してテクスチャを作る。
        /// 大きさはフォントに合わせて自動でリサイズされる。
        /// </summary>
        /// <param name="text">テクスチャを作成する文字列。</param>
        /// <param name="familyName">文字に指定したいフォント名。</param>
        /// <param name="emSize">文字に指定したいフォントの大きさ。</param>
        /// <param name="alpha">文字に付けたい色のα値。</param>
        /// <param name="red">文字に付けたい色の赤値。</param>
        /// <param name="green">文字に付けたい色の緑値。</param>
        /// <param name="blue">文字に付けたい色の青値。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateFont(String text, String familyName, int emSize,
                                            Int32 alpha, Int32 red, Int32 green, Int32 blue)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            System.Drawing.Color color = System.Drawing.Color.FromArgb(alpha, red, green, blue);
            using (Font font = new Font(familyName, emSize))
            {
                return SpriteGenerator.CreateFont(text, font, color);
            }
        }

        /// <summary>
        /// フォントを指定してテクスチャを作る。
        /// 大きさはフォントに合わせて自動でリサイズされる。
        /// </summary>
        /// <param name="text">テクスチャを作成する文字列。</param>
        /// <param name="familyName">文字に指定したいフォント名。</param>
        /// <param name="emSize">文字に指定したいフォントの大きさ。</param>
        /// <param name="color">文字に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateFont(String text, String familyName, int emSize, Microsoft.Xna.Framework.Graphics.Color color)
        {
            // This overload has no initialized check of its own; the private CreateFont it calls
            // throws instead.
            using (Font font = new Font(familyName, emSize))
            {
                return SpriteGenerator.CreateFont(text, font, ConvertColor(color));
            }
        }

        /// <summary>
        /// フォントを指定してテクスチャを作る。
        /// 大きさはフォントに合わせて自動でリサイズされる。
        /// </summary>
        /// <param name="text">テクスチャを作成する文字列。</param>
        /// <param name="font">文字に指定したいフォント。</param>
        /// <param name="color">文字に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        private static Texture2D CreateFont(String text, Font font, System.Drawing.Color color)
        {
            // Every CreateFont overload ends here, with DEFAULT_FONT or a font built from
            // familyName and emSize.
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            // Empty text and a lone carriage return produce no texture, so callers must handle a
            // null result. Null text throws NullReferenceException at the Length check.
            if (text == "\r" || text.Length == 0)
            {
                return null;
            }

            // NoPrefix keeps an ampersand as a literal character instead of an underline marker.
            // NoPadding drops the margins TextRenderer would otherwise add around the text.
            Size size = SpriteGenerator.GetTextSize(text, font);
            // A zero width or height, which Bitmap would reject, also yields null.
            if (size.Width == 0
                || size.Height == 0)
            {
                return null;
            }
            using (Bitmap bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                TextRenderer.DrawText(g, text, font, new Point(0, 0), color, TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                // BmpToTexture2D copies the pixels out before the using blocks dispose the bitmap
                // and its Graphics.
                return SpriteGenerator.BmpToTexture2D(bmp);
            }
        }

        /// <summary>
        /// 楕円型のテクスチャを作る。
        /// </summary>
        /// <param name="width">楕円を描く幅。</param>
        /// <param name="height">楕円を描く高さ。</param>
        /// <param name="alpha">線に付けたい色のα値。</param>
        /// <param name="red">線に付けたい色の赤値。</param>
        /// <param name="green">線に付けたい色の緑値。</param>
        /// <param name="blue">線に付けたい色の青値。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateEllipse(int width, int height, Int32 alpha, Int32 red, Int32 green, Int32 blue)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            System.Drawing.Color color = System.Drawing.Color.FromArgb(alpha, red, green, blue);

            // Like the other ellipse overloads, this only builds the color and forwards to the
            // private overload, which makes the pen.
            return SpriteGenerator.CreateEllipse(width, height, color);
        }

        /// <summary>
        /// 楕円型のテクスチャを作る。
        /// </summary>
        /// <param name="width">楕円を描く幅。</param>
        /// <param name="height">楕円を描く高さ。</param>
        /// <param name="argb">線に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateEllipse(int width, int height, Int32 argb)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            System.Drawing.Color color = System.Drawing.Color.FromArgb(argb);

            return SpriteGenerator.CreateEllipse(width, height, color);
        }

        /// <summary>
        /// 楕円型のテクスチャを作る。
        /// </summary>
        /// <param name="width">楕円を描く幅。</param>
        /// <param name="height">楕円を描く高さ。</param>
        /// <param name="color">線に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateEllipse(int width, int height, Microsoft.Xna.Framework.Graphics.Color color)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            // Converts the XNA color first, then takes the same path as the other ellipse
            // overloads.
            return SpriteGenerator.CreateEllipse(width, height, ConvertColor(color));
        }

        /// <summary>
        /// 楕円型のテクスチャを作る。
        /// </summary>
        /// <param name="width">楕円を描く幅。</param>
        /// <param name="height">楕円を描く高さ。</param>
        /// <param name="color">線に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        private static Texture2D CreateEllipse(int width, int height, System.Drawing.Color color)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            // The pen has the default width of one pixel.
            using (Pen pen = new Pen(color))
            {
                return SpriteGenerator.CreateEllipse(pen, width, height);
            }
        }

        /// <summary>
        /// 楕円型のテクスチャを作る。
        /// </summary>
        /// <param name="width">楕円を描く幅。</param>
        /// <param name="height">楕円を描く高さ。</param>
        /// <param name="pen">描かれる楕円。</param>
        /// <returns>作成したテクスチャ。</returns>
        private static Texture2D CreateEllipse(Pen pen, int width, int height)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            // GDI+ outlines a width by height ellipse from 0 to width inclusive, so the bitmap
            // needs one extra column and row. For example, width 10 gives an 11-pixel-wide bitmap.
            using (Bitmap bmp = new Bitmap(width + 1, height + 1, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.DrawEllipse(pen, 0, 0, width, height);

                return SpriteGenerator.BmpToTexture2D(bmp);
            }
        }

        /// <summary>
        /// 塗りつぶされた楕円型のテクスチャを作る。
        /// </summary>
        /// <param name="width">楕円を描く幅。</param>
        /// <param name="height">楕円を描く高さ。</param>
        /// <param name="alpha">線に付けたい色のα値。</param>
        /// <param name="red">線に付けたい色の赤値。</param>
        /// <param name="green">線に付けたい色の緑値。</param>
        /// <param name="blue">線に付けたい色の青値。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateFillEllipse(int width, int height, Int32 alpha, Int32 red, Int32 green, Int32 blue)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            System.Drawing.Color color = System.Drawing.Color.FromArgb(alpha, red, green, blue);

            return SpriteGenerator.CreateFillEllipse(width, height, color);
        }

        /// <summary>
        /// 塗りつぶされた楕円型のテクスチャを作る。
        /// </summary>
        /// <param name="width">楕円を描く幅。</param>
        /// <param name="height">楕円を描く高さ。</param>
        /// <param name="argb">線に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateFillEllipse(int width, int height, Int32 argb)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            System.Drawing.Color color = System.Drawing.Color.FromArgb(argb);

            return SpriteGenerator.CreateFillEllipse(width, height, color);
        }

        /// <summary>
        /// 塗りつぶされた楕円型のテクスチャを作る。
        /// </summary>
        /// <param name="width">楕円を描く幅。</param>
        /// <param name="height">楕円を描く高さ。</param>
        /// <param name="color">線に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateFillEllipse(int width, int height, Microsoft.Xna.Framework.Graphics.Color color)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            return SpriteGenerator.CreateFillEllipse(width, height, ConvertColor(color));
        }

        /// <summary>
        /// 塗りつぶされた楕円型のテクスチャを作る。
        /// </summary>
        /// <param name="width">楕円を描く幅。</param>
        /// <param name="height">楕円を描く高さ。</param>
        /// <param name="color">線に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        private static Texture2D CreateFillEllipse(int width, int height, System.Drawing.Color color)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            using (Brush brush = new SolidBrush(color))
            {
                return SpriteGenerator.CreateFillEllipse(brush, width, height);
            }
        }

        /// <summary>
        /// 塗りつぶされた楕円型のテクスチャを作る。
        /// </summary>
        /// <param name="width">楕円を描く幅。</param>
        /// <param name="height">楕円を描く高さ。</param>
        /// <param name="brush">描かれるブラシ。</param>
        /// <returns>作成したテクスチャ。</returns>
        private static Texture2D CreateFillEllipse(Brush brush, int width, int height)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            // The filled shapes use the same +1 size as the outlines, so a filled and an outlined
            // shape of equal width and height give textures of equal size.
            using (Bitmap bmp = new Bitmap(width + 1, height + 1, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.FillEllipse(brush, 0, 0, width, height);

                return SpriteGenerator.BmpToTexture2D(bmp);
            }
        }

        /// <summary>
        /// ボックス型のテクスチャを作る。
        /// </summary>
        /// <param name="width">四角を描く幅。</param>
        /// <param name="height">四角を描く高さ。</param>
        /// <param name="alpha">線に付けたい色のα値。</param>
        /// <param name="red">線に付けたい色の赤値。</param>
        /// <param name="green">線に付けたい色の緑値。</param>
        /// <param name="blue">線に付けたい色の青値。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateSquare(int width, int height, Int32 alpha, Int32 red, Int32 green, Int32 blue)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            // Channel values outside 0 to 255 throw here, before any pen is made.
            System.Drawing.Color color = System.Drawing.Color.FromArgb(alpha, red, green, blue);
            // Unlike the other shapes, the ARGB overloads of CreateSquare build the pen themselves
            // and call the Pen overload directly.
            using (Pen pen = new Pen(color))
            {
                return SpriteGenerator.CreateSquare(pen, width, height);
            }
        }

        /// <summary>
        /// ボックス型のテクスチャを作る。
        /// </summary>
        /// <param name="width">四角を描く幅。</param>
        /// <param name="height">四角を描く高さ。</param>
        /// <param name="argb">線に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateSquare(int width, int height, Int32 argb)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            System.Drawing.Color color = System.Drawing.Color.FromArgb(argb);
            using (Pen pen = new Pen(color))
            {
                return SpriteGenerator.CreateSquare(pen, width, height);
            }
        }

        /// <summary>
        /// ボックス型のテクスチャを作る。
        /// </summary>
        /// <param name="width">四角を描く幅。</param>
        /// <param name="height">四角を描く高さ。</param>
        /// <param name="color">線に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateSquare(int width, int height, Microsoft.Xna.Framework.Graphics.Color color)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            // The XNA overload goes through the private color overload, which builds the same
            // one-pixel pen.
            return SpriteGenerator.CreateSquare(width, height, ConvertColor(color));
        }

        /// <summary>
        /// ボックス型のテクスチャを作る。
        /// </summary>
        /// <param name="width">四角を描く幅。</param>
        /// <param name="height">四角を描く高さ。</param>
        /// <param name="color">線に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        private static Texture2D CreateSquare(int width, int height, System.Drawing.Color color)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            using (Pen pen = new Pen(color))
            {
                return SpriteGenerator.CreateSquare(pen, width, height);
            }
        }

        /// <summary>
        /// ボックス型のテクスチャを作る。
        /// </summary>
        /// <param name="width">四角を描く幅。</param>
        /// <param name="height">四角を描く高さ。</param>
        /// <param name="pen">ペン。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateSquare(Pen pen, int width, int height)
        {
            // The pen stays owned by the caller and is not disposed here.
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            // DrawRectangle puts the right and bottom edges on column width and row height, so a
            // width of 10 needs 11 columns. A pen wider than one pixel is clipped at the bitmap
            // edges.
            using (Bitmap bmp = new Bitmap(width + 1, height + 1, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.DrawRectangle(pen, 0, 0, width, height);
                return SpriteGenerator.BmpToTexture2D(bmp);
            }
        }

        /// <summary>
        /// 塗りつぶされたボックス型のテクスチャを作る。
        /// </summary>
        /// <param name="width">四角を描く幅。</param>
        /// <param name="height">四角を描く高さ。</param>
        /// <param name="alpha">四角に付けたい色のα値。</param>
        /// <param name="red">四角に付けたい色の赤値。</param>
        /// <param name="green">四角に付けたい色の緑値。</param>
        /// <param name="blue">四角に付けたい色の青値。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateFillSquare(int width, int height, Int32 alpha, Int32 red, Int32 green, Int32 blue)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            System.Drawing.Color color = System.Drawing.Color.FromArgb(alpha, red, green, blue);

            // Same pattern as CreateFillEllipse: the color is built first, then the brush, then
            // the bitmap.
            return SpriteGenerator.CreateFillSquare(width, height, color);
        }

        /// <summary>
        /// 塗りつぶされたボックス型のテクスチャを作る。
        /// </summary>
        /// <param name="width">四角を描く幅。</param>
        /// <param name="height">四角を描く高さ。</param>
        /// <param name="argb">四角に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateFillSquare(int width, int height, Int32 argb)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            System.Drawing.Color color = System.Drawing.Color.FromArgb(argb);

            return SpriteGenerator.CreateFillSquare(width, height, color);
        }

        /// <summary>
        /// 塗りつぶされたボックス型のテクスチャを作る。
        /// </summary>
        /// <param name="width">四角を描く幅。</param>
        /// <param name="height">四角を描く高さ。</param>
        /// <param name="color">四角に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateFillSquare(int width, int height, Microsoft.Xna.Framework.Graphics.Color color)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            return SpriteGenerator.CreateFillSquare(width, height, ConvertColor(color));
        }

        /// <summary>
        /// 塗りつぶされたボックス型のテクスチャを作る。
        /// </summary>
        /// <param name="width">四角を描く幅。</param>
        /// <param name="height">四角を描く高さ。</param>
        /// <param name="color">四角に付けたい色。</param>
        /// <returns>作成したテクスチャ。</returns>
        private static Texture2D CreateFillSquare(int width, int height, System.Drawing.Color color)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            using (Brush brush = new SolidBrush(color))
            {
                return SpriteGenerator.CreateFillSquare(brush, width, height);
            }
        }

        /// <summary>
        /// 塗りつぶされたボックス型のテクスチャを作る。
        /// </summary>
        /// <param name="width">四角を描く幅。</param>
        /// <param name="height">四角を描く高さ。</param>
        /// <param name="brush">ブラシ。</param>
        /// <returns>作成したテクスチャ。</returns>
        private static Texture2D CreateFillSquare(Brush brush, int width, int height)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("初期化されていません。");
            }

            using (Bitmap bmp = new Bitmap(width + 1, height + 1, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // FillRectangle with width 10 covers columns 0 to 9, so the last column and row of
                // the bitmap stay unpainted.
                g.FillRectangle(brush, 0, 0, width, height);
                
                return SpriteGenerator.BmpToTexture2D(bmp);
            }
        }

        /// <summary>
        /// 線のテクスチャを作る。
        /// </summary>
        /// <param name="length">線の長さ。</param>
        /// <param name="width">線の太さ。</param>
        /// <param name="color">線の色。</param>
        /// <returns>作成したテクスチャ。</returns>
        public static Texture2D CreateLine(int length, int width, Microsoft.Xna.Framework.Graphics.Color color, Boolean dotStyle)
        {
            // dotStyle chooses between a dotted and a solid pen; both take the brush color and use
            // width as the pen thickness. Without Initialize, this path throws only in
            // BmpToTexture2D, after drawing.
            using (Brush brush = new SolidBrush(ConvertColor(color)))
            {
                if (dotStyle)
                {
                    return SpriteGenerator.CreateDotLine(brush, length, width);
                }
                else
                {
                    return SpriteGenerator.CreateSolidLine(brush, length, width);
                }
            }
        }

        /// <summary>
        /// Solidスタイルの線の画像を作る。
        /// </summary>
        /// <param name="brush">線の色を決めるブラシ。</param>
        /// <param name="length">線の幅。</param>
        /// <param name="width">線の太さ。</param>
        /// <returns>作成したテクスチャ。</returns>
        private static Texture2D CreateSolidLine(Brush brush, int length, int width)
        {
            // The pen width is the line's thickness, which matches the bitmap height chosen in
            // CreateLine.
            using (Pen pen = new Pen(brush, width))
            {
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                return SpriteGenerator.CreateLine(pen, length, width);
            }
        }

        /// <summary>
        /// Dotスタイルの線の画像を作る。
        /// </summary>
        /// <param name="brush">線の色を決めるブラシ。</param>
        /// <param name="length">線の幅。</param>
        /// <param name="width">線の太さ。</param>
        /// <returns>作成したテクスチャ。</returns>
        private static Texture2D CreateDotLine(Brush brush, int length, int width)
        {
            using (Pen pen = new Pen(brush, width))
            {
                // GDI+ scales dot and gap lengths with the pen width, so thicker dotted lines get
                // longer dots.
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                return SpriteGenerator.CreateLine(pen, length, width);
            }
        }

        /// <summary>
        /// 線の画像を作る。
        /// </summary>
        /// <param name="pen">線の色を決めるペン。</param>
        /// <param name="length">線の幅。</param>
        /// <param name="width">線の太さ。</param>
        /// <returns>作成したテクスチャ。</returns>
        private static Texture2D CreateLine(Pen pen, int length, int width)
        {
            // The bitmap is length + 1 wide for the line's end pixel and width + 1 high for its
            // thickness. The line is drawn along the middle row, so the pen covers rows 0 to width.
            using (Bitmap bmp = new Bitmap(length + 1, width + 1, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.DrawLine(pen, 0, width / 2f, length, width / 2f);
                return SpriteGenerator.BmpToTexture2D(bmp);
            }
        }

        /// <summary>
        /// System.Drawing.BitmapからMicrosoft.Xna.Framework.Graphics.Texture2Dに変換するメソッド
        /// </summary>
        /// <param name="bmp">変換元のビットマップ。</param>
        /// <returns>変換した2Dテクスチャ。</returns>
        private static Texture2D BmpToTexture2D(Bitmap bmp)
        {
            if (!initialized)
            {
                // Checked here as well because CreateLine and its helpers reach this point without
                // a check of their own.
                throw new InvalidOperationException("初期化されていません。");
            }

            // ビットマップのサイズを取得する
            int width = bmp.Width;
            int height = bmp.Height;
            // Covers the whole bitmap, so every row is locked and copied.
            Rectangle bmpRect = new Rectangle(0, 0, width, height);

            // テクスチャ生成
            Texture2D tex = new Texture2D(SpriteGenerator.grahicsDevice, bmp.Width, bmp.Height, 1, TextureUsage.None, SurfaceFormat.Color);

            // ビットマップを取得
            BitmapData bmpData = bmp.LockBits(bmpRect, ImageLockMode.ReadOnly, bmp.PixelFormat);

            // ビットマップで使われているポインタを配列に詰める
            IntPtr ptr = bmpData.Scan0;
            int stride = bmpData.Stride;
            // At four bytes per pixel each row needs no padding, so stride is width times 4 and
            // the array matches the texture's size. For example, a 10 by 3 bitmap gives a stride
            // of 40 and 120 bytes.
            int bytesSize = stride * height;
            Byte[] bytes = new Byte[bytesSize];

            // The copy into a managed array lets the bitmap be unlocked before the texture is
            // filled.
            Marshal.Copy(ptr, bytes, 0, bytesSize);
            bmp.UnlockBits(bmpData);

            // テクスチャにデータを設定する
            tex.SetData<byte>(bytes);

            // The texture is not kept here; the caller owns it and is responsible for disposing
            // it.
            return tex;
        }

        /// <summary>
        /// 色をXNA用からSystem.Drawingのものに変換する。
        /// </summary>
        /// <param name="color">XNA用の色。</param>
        /// <returns>System.Drawing用の色。</returns>
        private static System.Drawing.Color ConvertColor(Microsoft.Xna.Framework.Graphics.Color color)
        {
            // Channels are copied one to one, keeping alpha.
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// テキストの大きさを取得する。
        /// </summary>
        /// <param name="text">テキスト。</param>
        /// <param name="font">フォント。</param>
        /// <returns>テキストの大きさ。</returns>
        private static Size GetTextSize(String text, Font font)
        {
            // Uses the window Graphics from Initialize and the same flags as DrawText, so the
            // measured box fits the drawn text.
            return TextRenderer.MeasureText(grahics, text, font, new Size(0, 0), TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
        }
    }
}
