/*
 * Maps each item name to the text shown on its button and names each new button after the item
 * plus a five-digit counter shared by all items. If the third button made overall is for potion,
 * it is named potion00003. A name missing from the map throws, after the counter has already moved
 * on.
 */
using System.Collections.Generic;
using net.zalsatia.gui.control;

namespace net.zalsatia.gui.item {
	/// <summary>
	/// アイテムの一覧。名前から表示する文字列を引き、アイテムのボタンを作る。
	/// </summary>
	public static class ItemManager {
		private static readonly Dictionary<string, string> itemMap = new Dictionary<string, string>();
		private static int count;

		/// <summary>アイテム名と、そのボタンに表示する文字列。</summary>
		public static Dictionary<string, string> ItemMap {
			get { return itemMap; }
		}

		/// <summary>アイテムのボタンを作る。ボタンの名前はアイテムごとに通し番号を付ける。</summary>
		public static ItemButton CreateItem(string name) {
			count++;
			return new ItemButton(name + count.ToString("00000"), itemMap[name]);
		}
	}
}
