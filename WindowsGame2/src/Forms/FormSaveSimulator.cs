/*
 * A fixed-size dialog that asks for a stage name and saves the simulator it was given under that
 * name. Clicking the button and pressing Enter in the text box run the same check. A valid name
 * writes the file and closes the dialog; anything else shows a message and keeps the dialog open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using WindowsGame2.SaveDatas;
using FarseerGames.FarseerPhysics.Collisions;

namespace WindowsGame2.Forms
{
	public class FormSaveSimulator : Form
	{
		IContainer components;

        System.Windows.Forms.Button buttonSave;
        System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label labelName;

        SaveData saveData;
        CustomPhysicsSimulator simulator;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() 
		{
            buttonSave = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(156, 58);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "保存";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(12, 33);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(219, 19);
            this.textBox1.TabIndex = 0;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 9);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(55, 12);
            this.labelName.TabIndex = 2;
            this.labelName.Text = "ステージ名";
            // 
            // FormSaveSimulator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(241, 93);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.buttonSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSaveSimulator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormSaveSimulator";
            this.Load += new System.EventHandler(this.FormSaveSimulator_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        public FormSaveSimulator(CustomPhysicsSimulator simulator)
        {
            InitializeComponent();

            saveData = new SaveData();
            this.simulator = simulator;
        }

        private void FormSaveSimulator_Load(object sender, EventArgs e)
        {
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The pattern matches any disallowed character, so saving goes ahead only when none is
            // found. The half-width ? is not allowed, because file names cannot hold it. An empty
            // name also passes and gives "stage/.bin".
            if (!Regex.IsMatch(textBox1.Text, @"[^a-zA-Z0-9あ-んア-ンぁァー!！？]"))
            {
                // The name becomes the file path inside the relative stage folder and is also
                // passed on unchanged, e.g. "abc" gives "stage/abc.bin" with the name "abc".
                saveData.Save(simulator, "stage/" + textBox1.Text + ".bin",textBox1.Text);
                Close();
            }
            else
            {
                MessageBox.Show("ステージ名には半角英数かひらがな、カタカナ以外は使用しないで下さい");
            }
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                // Enter reuses the button's handler, so the name check runs in one place.
                buttonSave.PerformClick();
            }
        }
    }
}
