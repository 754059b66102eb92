/*
 * An empty 账套管理 user control. The constructor runs the designer setup, which sets font-based
 * autoscaling, names the control and hooks a Load handler that does nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;
using EldaLor.CommonConfig;
using EldaLor.DataInvokeTool;
using EldaLor.ItfLogicEntity;
using EldaLor.CommonFunction;

namespace EldaLor.UIFramework
{
    /// <summary>
    /// 账套管理
    /// </summary>
    public class DbClientControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public DbClientControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件属性</param>
        private void DbClientControl_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates a container here, so components stays null and
            // only the base disposal has any effect.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DbClientControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DbClientControl";
            this.Load += new System.EventHandler(this.DbClientControl_Load);
            this.ResumeLayout(false);
        }
    }
}
