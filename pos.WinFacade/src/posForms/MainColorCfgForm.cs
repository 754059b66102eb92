/*
 * Edits the ColorCfgForEdit colour set in a property grid after reloading it from the stored
 * colour data. Saving writes that set, then reloads ColorCfgForShow from the saved data, so the
 * display colours change only after a save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using pos.ClientConfig;

namespace pos.WinFacade.posForms
{
    /// <summary>
    /// 颜色设置：修改编辑用的一套颜色，保存到颜色文件后用于显示
    /// </summary>
    public class MainColorCfgForm : Form
    {
        private PropertyGrid gridColor;
        private Button btnOk;
        private Button btnCancel;

        public MainColorCfgForm()
        {
            InitializeComponent();
            // The edit set is reloaded each time the form opens, so changes left over from a
            // cancelled session are dropped.
            MyColorHelper.LoadColorContent(ref MyColorHelper.ColorCfgForEdit, MyColorHelper.LoadData());
            this.gridColor.SelectedObject = MyColorHelper.ColorCfgForEdit;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            MyColorHelper.SaveData(MyColorHelper.ColorCfgForEdit);
            // Because this reload follows SaveData, the display set takes exactly what was just
            // written; Cancel touches neither the file nor the display set.
            MyColorHelper.LoadColorContent(ref MyColorHelper.ColorCfgForShow, MyColorHelper.LoadData());
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.gridColor = new PropertyGrid();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // gridColor
            // 
            this.gridColor.HelpVisible = false;
            this.gridColor.Location = new Point(12, 12);
            this.gridColor.Size = new Size(316, 180);
            this.gridColor.ToolbarVisible = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(90, 205);
            this.btnOk.Size = new Size(75, 26);
            this.btnOk.Text = "保存(&S)";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(180, 205);
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "取消(&C)";
            // 
            // MainColorCfgForm
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(340, 245);
            this.Controls.AddRange(new Control[] { this.gridColor, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "颜色设置";
            this.ResumeLayout(false);
        }
    }
}
