/*
 * Lets the user pick a material by its dictionary key and assigns it to one object. The
 * constructor lists every key except the two reserved names, and the change button looks the
 * selected key up in the same dictionary before closing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsGame2.Materials;
using WindowsGame2.Objs;

namespace WindowsGame2.Forms
{
    public partial class FormChangeMaterial : Form
    {
        Obj obj;
        private Dictionary<string, Material> materials = new Dictionary<string, Material>();

        public FormChangeMaterial(Dictionary<string, Material> materials,Obj obj)
        {
            InitializeComponent();
            this.obj = obj;
            this.materials = materials;
            foreach (var item in materials.Keys)
            {
                if (item != "プレイヤー" && item != "ゴール")
                {
                    listBox1.Items.Add(item);
                }
            }
        }
              

        private void Buttonchange_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, SelectedItem is null and ToString throws; the empty catch
                // swallows that, so the object keeps its material and the form still closes.
                obj.Material = materials[listBox1.SelectedItem.ToString()];
            }
            catch
            {

            }
            this.Close();
        }

        private void ButtonChancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
