/*
 * A small modal-style loading dialog that pairs a message label with a progress bar animated by a
 * timer. The timer starts ticking as soon as the form is built, Load sets the bar's range, and
 * each tick advances the bar in a loop. ShowFinish is called from outside to fill the bar and
 * switch to the completion message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 数据加载显示
    /// </summary>
    public class MsgLoadShowForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private EldaLor.UtilityLibrary.MyLabel myLabel1;
        private EldaLor.UtilityLibrary.MyProgressBar myProgressBar1;
        /// <summary>
        /// Enabled in InitializeComponent with the default 100 ms interval, so ticks begin once a
        /// message loop runs.
        /// </summary>
        private System.Windows.Forms.Timer timer1;

        public MsgLoadShowForm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Without a control box and with a fixed tool-window border, the user gets no close
        /// button, so closing is left to the code that shows the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.myLabel1 = new EldaLor.UtilityLibrary.MyLabel();
            this.myProgressBar1 = new EldaLor.UtilityLibrary.MyProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // myLabel1
            // 
            this.myLabel1.AutoSize = true;
            this.myLabel1.ForeColor = System.Drawing.Color.Blue;
            this.myLabel1.Location = new System.Drawing.Point(48, 18);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(113, 12);
            this.myLabel1.TabIndex = 0;
            this.myLabel1.Text = "正在加载数据......";
            // 
            // myProgressBar1
            // 
            this.myProgressBar1.Location = new System.Drawing.Point(50, 45);
            this.myProgressBar1.Name = "myProgressBar1";
            this.myProgressBar1.Size = new System.Drawing.Size(332, 18);
            this.myProgressBar1.TabIndex = 1;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MsgLoadShowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 84);
            this.ControlBox = false;
            this.Controls.Add(this.myProgressBar1);
            this.Controls.Add(this.myLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgLoadShowForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "信息";
            this.Load += new System.EventHandler(this.MsgLoadShowForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void MsgLoadShowForm_Load(object sender, EventArgs e)
        {
            // The bar runs over six positions, 0 through 5, and only shows that work is in
            // progress.
            this.myProgressBar1.Maximum = 5;
            this.myProgressBar1.Minimum = 0;
            this.myProgressBar1.Value = 0;
            // Pending messages are pumped so the dialog paints even while the UI thread is busy.
            Application.DoEvents();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The bar cycles instead of stopping: 0,1,2,3,4,5, then 1,2,... It only returns to 0
            // momentarily before being bumped to 1.
            if (myProgressBar1.Value < myProgressBar1.Maximum)
            {
                myProgressBar1.Value = myProgressBar1.Value + 1;
            }
            else
            {
                myProgressBar1.Value = 0;
                myProgressBar1.Value = myProgressBar1.Value + 1;
            }
            // Pumping messages after each step lets the bar repaint between ticks.
            Application.DoEvents();
        }
        /// <summary>
        /// 数据加载完后处理
        /// </summary>
        public void ShowFinish()
        {
            // This fills the bar completely, whatever position the timer left it at.
            this.myProgressBar1.Value = this.myProgressBar1.Maximum;
            // Only the text changes here; the form is not closed.
            this.myLabel1.Text = "数据加载完成.";
        }
    }
}
