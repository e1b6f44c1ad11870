/*
 * Something draggable that knows which drop target currently holds it.
 */
namespace net.zalsatia.gui.control {
	public interface IDragItem {
		string Name { get; }
		IDropItem Contaner { get; set; }
	}
}
