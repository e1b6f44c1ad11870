namespace net.zalsatia.gui {
	/// <summary>
	/// マウス操作の時間の設定。単位はミリ秒。
	/// </summary>
	public static class Setting {
		/// <summary>ダブルクリックとみなす二回のクリックの間隔。</summary>
		public static double DOUBLE_CLICK_TIMING = 500;
		/// <summary>ボタンを押し続けてからリピートが始まるまでの時間。</summary>
		public static double BUTTON_DOWN_REPEAT_START = 500;
		/// <summary>リピートの間隔。</summary>
		public static double BUTTON_DOWN_REPEAT_TIMING = 100;
	}
}
