using System;

namespace net.zalsatia.gui.control {
	/// <summary>
	/// エントリーイベント引数
	/// </summary>
    public class EntryEventArgs : EventArgs {

        /// <summary>
        /// 文字
        /// </summary>
        private Entry entry;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="entry">文字</param>
        public EntryEventArgs(Entry entry) {
            // The entry is stored as given and may be null.
            this.entry = entry;
        }

		/// <summary>
		/// エントリー
		/// </summary>
        public Entry Entry {
            get {
                return entry;
            }
        }
    }
}
