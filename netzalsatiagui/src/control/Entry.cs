using Microsoft.Xna.Framework.Graphics;
using System;

namespace net.zalsatia.gui.control {
	/// <summary>
	/// エントリークラス（Comboboxで利用）
	/// </summary>
    public class Entry {

		/// <summary>
		/// テキストの文字色
		/// </summary>
		protected Color color;

		/// <summary>
		/// Itemに表示されるテキスト
		/// </summary>
		protected String text;


		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public Entry() {
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="text">String</param>
		/// <param name="color">Color</param>
		public Entry(String text, Color color) {
			// Both values are stored as given. The default constructor leaves the text null and
			// the colour at default(Color).
			this.text	= text;
			this.color	= color;
		}

        public String Text {
			get {
				return this.text;
			} set {
				text = value;
			}
		}

		public Color Color {
			get {
				return this.color;
			} set {
				color = value;
			}
		}
    }
}
