/*
 * An Entry that also carries the ItemButton it was made from and takes its text from that button;
 * the parameterless constructor leaves the button null.
 */
using Microsoft.Xna.Framework.Graphics;

namespace net.zalsatia.gui.control
{
    public class ItemEntry : Entry
    {
        public ItemEntry()
        {
        }

        public ItemEntry(ItemButton item, Color color)
            : base(item.Text, color)
        {
            this.item = item;
        }

        private ItemButton item;

        public ItemButton Item
        {
            get { return this.item; }
            set { this.item = value; }
        }
    }
}
