using Microsoft.Xna.Framework.Graphics;

namespace net.zalsatia.gui.control {
    /// <summary>
    /// パネルレイアウト
    /// </summary>
    public abstract class AbstractPanelLayout : Control {
		
		/// <summary>文字色</summary>
		protected Color foreColor;

		/// <summary>初期化済みかどうか</summary>
		private bool initialized;

		/// <summary>エントリー挿入イベントハンドラ</summary>
		public event EntryEventHandler InsertEntry;

        /// <summary>エントリー削除イベントハンドラ</summary>
		public event EntryEventHandler DeleteEntry;

        /// <summary>文字色を取得または設定する</summary>
		public Color ForeColor {
            get {
                return this.foreColor;
            }
            set {
                this.foreColor = value;
            }
        }

        /// <summary>
        /// コントロール初期化
        /// </summary>
        public override void Initialize() {
            base.Initialize();

			// This guard keeps resized from being subscribed again when Initialize is called more
			// than once.
			if (!this.initialized) {
				this.initialized = true;
				Resized += resized;
			}
        }

		/// <summary>
		/// コントロール追加
		/// </summary>
		/// <param name="item">エントリ</param>
		public virtual void Add(Entry item) {

			// 挿入イベント
			if (this.InsertEntry != null) {
				InsertEntry(this, new EntryEventArgs(item));
			}
		}

		/// <summary>
		/// コントロール削除
		/// </summary>
		/// <param name="item">エントリ</param>
		public virtual void Remove(Entry item) {

			// 削除イベント
			if (this.DeleteEntry != null) {
				DeleteEntry(this, new EntryEventArgs(item));
			}
		}

		/// <summary>挿入スクロールアイテム</summary>
		/// <param name="amount">挿入数</param>
		public abstract void upScroll(int amount);

		/// <summary>削除スクロールアイテム</summary>
		/// <param name="amount">削除数</param>
		public abstract void downScroll(int amount);

		/// <summary>表示を削除する</summary>
		public abstract void Clear();

		/// <summary>サイズ調整処理</summary>
		/// <param name="sender">イベント送信者</param>
		/// <param name="e">イベント引数</param>
		protected abstract void resized(object sender, ResizeEventArgs e);
	}
}
