/*
 * Text-editing operations on a control that receives input from an input method editor.
 */
namespace net.zalsatia.gui.control {
	public interface IEnableIME {
		string Text { get; set; }

		void InsertText(string text);

		void RemoveText();

		void DeleteText();

		void MoveCorsor(int amount);
	}
}
