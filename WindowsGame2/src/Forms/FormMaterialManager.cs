/*
 * A dialog for editing the simulator's Materials dictionary, which is keyed by name. Selecting a
 * name copies that material's values into the input controls. Add builds a new Material from the
 * controls and stores it under the typed name, which either adds an entry or overwrites one, then
 * rebuilds the list from the dictionary keys. Color channels move between 0–255 bytes and the 0–1
 * floats that the Material constructor takes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsGame2.Materials;

namespace WindowsGame2.Forms
{
    /// <summary>
    /// シュミレーターのマテリアルを一覧にして、入力した値でマテリアルを追加する。
    /// 同じ名前のマテリアルは置き換える。保存したステージは名前で探すので削除はしない。
    /// </summary>
    public class FormMaterialManager : Form
    {
        IContainer components;

        System.Windows.Forms.ListBox listBoxMaterial;
        System.Windows.Forms.TextBox textBoxName;
        System.Windows.Forms.NumericUpDown numericMass;
        System.Windows.Forms.Button buttonColor;
        System.Windows.Forms.NumericUpDown numericFriction;
        System.Windows.Forms.NumericUpDown numericRepellent;
        System.Windows.Forms.CheckBox checkBoxKiller;
        System.Windows.Forms.Button buttonAdd;

        CustomPhysicsSimulator simulator;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The six input fields are laid out in a loop, each with its label to the left and 30
        /// pixels between rows. The labels and fields arrays must therefore stay in the same order.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBoxMaterial = new System.Windows.Forms.ListBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.numericMass = new System.Windows.Forms.NumericUpDown();
            this.buttonColor = new System.Windows.Forms.Button();
            this.numericFriction = new System.Windows.Forms.NumericUpDown();
            this.numericRepellent = new System.Windows.Forms.NumericUpDown();
            this.checkBoxKiller = new System.Windows.Forms.CheckBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxMaterial
            // 
            this.listBoxMaterial.Location = new System.Drawing.Point(12, 12);
            this.listBoxMaterial.Name = "listBoxMaterial";
            this.listBoxMaterial.Size = new System.Drawing.Size(140, 186);
            this.listBoxMaterial.SelectedIndexChanged += new System.EventHandler(this.listBoxMaterial_SelectedIndexChanged);
            // 
            // fields
            // 
            string[] labels = { "名前", "質量", "色", "摩擦", "反発", "キラー" };
            Control[] fields = { textBoxName, numericMass, buttonColor, numericFriction, numericRepellent, checkBoxKiller };
            for (int i = 0; i < fields.Length; i++)
            {
                System.Windows.Forms.Label label = new System.Windows.Forms.Label();
                label.Location = new System.Drawing.Point(164, 15 + i * 30);
                label.Size = new System.Drawing.Size(50, 20);
                label.Text = labels[i];
                this.Controls.Add(label);
                fields[i].Location = new System.Drawing.Point(220, 12 + i * 30);
                fields[i].Size = new System.Drawing.Size(100, 20);
                fields[i].TabIndex = i;
                this.Controls.Add(fields[i]);
            }
            this.numericMass.DecimalPlaces = 1;
            this.numericMass.Minimum = 0.1M;
            this.numericMass.Maximum = 1000;
            this.numericFriction.DecimalPlaces = 1;
            this.numericFriction.Increment = 0.1M;
            this.numericFriction.Maximum = 10;
            this.numericRepellent.DecimalPlaces = 1;
            this.numericRepellent.Increment = 0.1M;
            this.numericRepellent.Maximum = 10;
            this.buttonColor.Name = "buttonColor";
            this.buttonColor.BackColor = System.Drawing.Color.White;
            this.buttonColor.Click += new System.EventHandler(this.buttonColor_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(245, 192);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = fields.Length;
            this.buttonAdd.Text = "追加";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // FormMaterialManager
            // 
            this.ClientSize = new System.Drawing.Size(332, 227);
            this.Controls.Add(this.listBoxMaterial);
            this.Controls.Add(this.buttonAdd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMaterialManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormMaterialManager";
            this.ResumeLayout(false);
        }

        public FormMaterialManager(CustomPhysicsSimulator simulator)
        {
            InitializeComponent();

            this.simulator = simulator;
            ShowMaterials();
        }

        private void ShowMaterials()
        {
            listBoxMaterial.Items.Clear();
            // The list shows the keys in the dictionary's enumeration order. It is rebuilt from
            // scratch after each add, so an overwritten name still appears only once.
            foreach (string name in simulator.Materials.Keys)
            {
                listBoxMaterial.Items.Add(name);
            }
        }

        private void listBoxMaterial_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns early when nothing is selected.
            if (listBoxMaterial.SelectedItem == null)
            {
                return;
            }
            Material material = simulator.Materials[listBoxMaterial.SelectedItem.ToString()];
            textBoxName.Text = material.Name;
            // NumericUpDown.Value throws when set outside Minimum..Maximum, so mass is clamped to
            // 0.1..1000. A stored mass of 0.05 shows as 0.1, and 2000 shows as 1000.
            numericMass.Value = Math.Max(numericMass.Minimum, Math.Min(numericMass.Maximum, (decimal)material.Mass));
            // FromArgb takes alpha first, so the channel order here is A, R, G, B.
            buttonColor.BackColor = System.Drawing.Color.FromArgb(material.Color.A, material.Color.R, material.Color.G, material.Color.B);
            // Friction and repellent are only capped from above. Example: a friction of 12.5 shows
            // as 10.
            numericFriction.Value = Math.Min(numericFriction.Maximum, (decimal)material.Friction);
            numericRepellent.Value = Math.Min(numericRepellent.Maximum, (decimal)material.Repellent);
            checkBoxKiller.Checked = material.IsKiller;
        }

        private void buttonColor_Click(object sender, EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = buttonColor.BackColor;
                // The button's back color holds the chosen color, and it changes only when the
                // dialog returns OK.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    buttonColor.BackColor = dialog.Color;
                }
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            System.Drawing.Color color = buttonColor.BackColor;
            // Each byte channel is divided by 255. Example: R 255, G 128, B 0, A 255 are passed as
            // 1, about 0.502, 0 and 1.
            simulator.Materials[textBoxName.Text] = new Material(textBoxName.Text, (float)numericMass.Value,
                color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f,
                (float)numericFriction.Value, (float)numericRepellent.Value, checkBoxKiller.Checked);
            ShowMaterials();
        }
    }
}
