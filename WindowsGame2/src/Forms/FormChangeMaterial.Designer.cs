namespace WindowsGame2.Forms
{
    partial class FormChangeMaterial
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.Buttonchange = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new System.Drawing.Point(12, 12);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(157, 136);
            this.listBox1.TabIndex = 0;
            // 
            // Buttonchange
            // 
            this.Buttonchange.Location = new System.Drawing.Point(94, 154);
            this.Buttonchange.Name = "Buttonchange";
            this.Buttonchange.Size = new System.Drawing.Size(75, 23);
            this.Buttonchange.TabIndex = 1;
            this.Buttonchange.Text = "変更";
            this.Buttonchange.UseVisualStyleBackColor = true;
            this.Buttonchange.Click += new System.EventHandler(this.Buttonchange_Click);
            // 
            // FormChangeMaterial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(181, 189);
            this.Controls.Add(this.Buttonchange);
            this.Controls.Add(this.listBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormChangeMaterial";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "素材の変更";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button Buttonchange;
    }
}
