/*
 * Wraps a single drop-down-only combo box as a user control that fills it with two fixed entries
 * on Load and exposes the selection as a zero-based index.
 */
using System;
using System.Windows.Forms;
using EldaLor.ServerDataModels;

namespace EldaLor.BaseModule
{
    public partial class GenderComboBoxControl : UserControl
    {
        public GenderComboBoxControl()
        {
            InitializeComponent();
        }

        private void GenderComboBoxControl_Load(object sender, EventArgs e)
        {
            if (this.DesignMode) return;
            this.myComboBox1.Items.Clear();
            this.myComboBox1.Items.Add("女");
            this.myComboBox1.Items.Add("男");
        }

        public int ReturnedValue
        {
            get
            {
                return this.myComboBox1.SelectedIndex;
            }
            set
            {
                // Indexes at or beyond the item count are ignored, so a value set before Load has
                // filled the list leaves the selection unchanged.
                if (value >= this.myComboBox1.Items.Count)
                    return;

                this.myComboBox1.SelectedIndex = value;
            }
        }
    }
}
