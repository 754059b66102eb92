/*
 * Dialog holding a SKU entry grid for one style: Load docks the grid in the panel, has
 * SkuInputControl.GenMatrix fill DataSku and the grid from Style, then focuses the first row's
 * fifth cell if it is empty.
 */
using System;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using EldaLor.ServerDataModels;
using EldaLor.CommonFunction;
using EldaLor.CommonItfs;
using EldaLor.CommonConfig;

namespace EldaLor.BaseModule
{
    public partial class SkuInputForm : PopupModalFormBase
    {
        public string Style = string.Empty;
        public MatrixSkuInputTable DataSku = new MatrixSkuInputTable();
        MyDataGridView_SkuInput ViewSku = new MyDataGridView_SkuInput();

        public SkuInputForm()
        {
            InitializeComponent();
            if (this.DesignMode) return;
        }

        /// <summary>
        /// Style must be set before Load, since GenMatrix reads it there.
        /// </summary>
        public SkuInputForm(string aStyle)
            : this()
        {
            Style = aStyle;
        }

        private void SkuInputForm_Load(object sender, EventArgs e)
        {
            if (this.DesignMode) return;

            ViewSku.ImeMode = ImeMode.Close;
            this.myPanel1.Controls.Add(ViewSku);
            ViewSku.Dock = DockStyle.Fill;
            SkuInputControl.GenMatrix(Style, DataSku, ViewSku);

            //获取焦点
            try
            {
                // A missing row or cell, or a null value, throws and is ignored, leaving focus
                // unchanged.
                if (string.IsNullOrEmpty(this.ViewSku.Rows[0].Cells[4].Value.ToString()))
                {
                    this.ViewSku.CurrentCell = this.ViewSku[4, 0];
                }
            }
            catch
            {

            }
        }
    }
}
