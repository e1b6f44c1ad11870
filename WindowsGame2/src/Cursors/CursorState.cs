/*
 * Abstract base for the editor's cursor tools. A subclass implements Update, which reads input
 * against a Camera, and Draw, which draws its icon; the subclasses shown set Texture in their
 * constructors. The TextureManager and InputState properties start from TextureManager.Instanse()
 * and InputState.Instanse() and can be replaced through their setters.
 */
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame2.Cursors
{
    /// <summary>
    /// カーソルの道具の基底クラス。
    /// 道具のアイコン、共有のテクスチャマネージャーと入力を持つ。
    /// </summary>
    public abstract class CursorState
    {
        private Texture2D texture;
        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        /// <summary>
        /// Field initializers run before any constructor body, so subclasses can read
        /// TextureManager members such as ChangeMaterial inside their own constructors.
        /// </summary>
        private TextureManager textureManager = TextureManager.Instanse();
        public TextureManager TextureManager
        {
            get { return textureManager; }
            set { textureManager = value; }
        }

        private InputState input = InputState.Instanse();
        public InputState Input
        {
            get { return input; }
            set { input = value; }
        }

        public abstract void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth);

        public abstract void Update(Camera camera);
    }
}
