// Stand-in for XNA 3.1 (which can't be had here): content is loaded from plain files,
// Content/<name>.png for textures and Content/<name>.spritefont for fonts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager : IDisposable
    {
        private readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        public ContentManager(IServiceProvider serviceProvider) : this(serviceProvider, "") { }

        /// <summary>
        /// The service provider is ignored, so the null that this stub's Game passes is accepted.
        /// XNA's constructor throws on a null provider.
        /// </summary>
        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            RootDirectory = rootDirectory;
        }

        public string RootDirectory { get; set; }

        public virtual T Load<T>(string assetName)
        {
            object asset;
            if (!loaded.TryGetValue(assetName, out asset))
            {
                string path = Path.Combine(RootDirectory ?? "", assetName);
                if (typeof(T) == typeof(Texture2D))
                {
                    asset = new Texture2D(Read(path + ".png"));
                }
                else if (typeof(T) == typeof(SpriteFont))
                {
                    if (!File.Exists(path + ".spritefont")) throw new ContentLoadException("File not found: " + path + ".spritefont");
                    asset = SpriteFont.FromFile(path + ".spritefont");
                }
                else
                {
                    throw new ContentLoadException("Unsupported asset type " + typeof(T).Name + " for " + assetName);
                }
                loaded[assetName] = asset;
            }
            return (T)asset;
        }

        private static Bitmap Read(string file)
        {
            if (!File.Exists(file)) throw new ContentLoadException("File not found: " + file);
            using (Image image = Image.FromFile(file))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// This only forgets the cached assets. Unlike XNA's Unload, it does not dispose the
        /// textures it loaded.
        /// </summary>
        public virtual void Unload() { loaded.Clear(); }

        public void Dispose() { Unload(); }
    }

    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
    }
}
