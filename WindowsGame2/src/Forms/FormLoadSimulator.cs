/*
 * A Windows Forms dialog that lists the .bin files in the stage folder by name and loads the
 * chosen one into the simulator it was given. Loading starts from the button or from a
 * double-click on the list. It first removes the current stage objects and springs and clears the
 * killer list, then has SaveData.Load fill the same simulator object, and finally closes the form.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using WindowsGame2.Objs;
using WindowsGame2.SaveDatas;

namespace WindowsGame2.Forms
{
    /// <summary>
    /// stageフォルダに保存したステージを一覧にして、選んだステージをシュミレーターに読み込む。
    /// </summary>
    public class FormLoadSimulator : Form
    {
        IContainer components;

        System.Windows.Forms.ListBox listBoxStage;
        System.Windows.Forms.Button buttonLoad;

        CustomPhysicsSimulator simulator;
        ScreenManager screenManager;

        /// <summary>
        /// 読み込んだシュミレーター。選ばずに閉じたときは渡されたまま。
        /// </summary>
        public CustomPhysicsSimulator Simulator
        {
            get { return simulator; }
        }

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
            this.listBoxStage = new System.Windows.Forms.ListBox();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxStage
            // 
            this.listBoxStage.Location = new System.Drawing.Point(12, 12);
            this.listBoxStage.Name = "listBoxStage";
            this.listBoxStage.Size = new System.Drawing.Size(219, 148);
            this.listBoxStage.TabIndex = 0;
            this.listBoxStage.DoubleClick += new System.EventHandler(this.buttonLoad_Click);
            // 
            // buttonLoad
            // 
            this.buttonLoad.Location = new System.Drawing.Point(156, 166);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(75, 23);
            this.buttonLoad.TabIndex = 1;
            this.buttonLoad.Text = "読込";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // FormLoadSimulator
            // 
            this.ClientSize = new System.Drawing.Size(243, 201);
            this.Controls.Add(this.listBoxStage);
            this.Controls.Add(this.buttonLoad);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLoadSimulator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormLoadSimulator";
            this.ResumeLayout(false);
        }

        public FormLoadSimulator(CustomPhysicsSimulator simulator, ScreenManager screenManager)
        {
            InitializeComponent();

            this.simulator = simulator;
            this.screenManager = screenManager;
            // The stage path is relative to the working directory, and Directory.GetFiles throws
            // if that folder does not exist. Names are listed without folder or extension, and the
            // click handler builds the path back as stage/<name>.bin.
            foreach (string fileName in Directory.GetFiles("stage", "*.bin"))
            {
                listBoxStage.Items.Add(Path.GetFileNameWithoutExtension(fileName));
            }
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            // With nothing selected, a click or double-click does nothing.
            if (listBoxStage.SelectedItem == null)
            {
                return;
            }

            // 今のステージのオブジェとスプリングをシュミレーターから外してから読み込む。
            foreach (Obj obj in simulator.Objs.StageObjs.ToList())
            {
                // ToList takes a copy, so the loop does not walk StageObjs while objects are being
                // removed from the simulator; only the stage type is removed.
                simulator.Remove(obj, ObjList.ObjType.Stage);
            }
            foreach (CustomSpring spring in simulator.Springs)
            {
                simulator.Remove(spring.Spring);
            }
            // Each spring has left the physics simulator in the loop above. The wrapper list is
            // emptied afterwards so that no wrapper from the old stage remains.
            simulator.Springs.Clear();
            simulator.Killers.Clear();

            // Load fills the same simulator instance, which is why the Simulator property returns
            // the object that was passed in.
            new SaveData().Load(simulator, "stage/" + listBoxStage.SelectedItem + ".bin", screenManager);
            Close();
        }
    }
}
