/*
 * Implements a find-next dialog for a grid control. buttonOk_Click walks the grid's visible rows
 * in display order, reads each cell's value from the table behind the grid's DataView, and moves
 * the focused row to the next match. The only state kept between clicks is PassedCount. The click
 * increments it, and the load and input-change handlers reset it, so repeated clicks step through
 * the matches in order. The close button closes the form and then notifies CloseEvent subscribers
 * through Raise_CloseEvent.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using EldaLor.UtilityLibrary;
using EldaLor.DExWinLibrary;
namespace EldaLor.BaseModule
{
    /// <summary>
    /// Find dialog for a grid. Each click on the find button focuses the next matching row;
    /// PassedCount remembers how many matches were already passed.
    /// </summary>
    public class MyDExGridFindForm : PopupFindFormBase
    {
        private MyButton buttonOk;
        private MyButton buttonCancel;
        private MyLabel myLabel1;
        private MyTextBox myTextBox1;
        private MyComboBox myComboBox1;
        private MyLabel myLabel2;
        private MyCheckBox myCheckBox1;
        /// <summary>
        /// Starts as a new, empty grid, so an instance made through the protected constructor still
        /// has a non-null target. The public constructor replaces it with the grid to search. A
        /// null argument there makes both the find and the load handlers return without doing
        /// anything.
        /// </summary>
        private EldaLor.DExWinLibrary.MyDExGridControl myDExGrid = new EldaLor.DExWinLibrary.MyDExGridControl();
        /// <summary>
        /// Matches already stepped past. Changing the search text, the column or the match mode,
        /// loading the form or finding no further match sets it back to zero.
        /// </summary>
        public int PassedCount = 0;
        private System.ComponentModel.IContainer components = null;
        //需要基类的对象必须设置为protected
        protected MyDExGridFindForm():base()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chains to the protected constructor, so the controls are built before the grid is
        /// stored.
        /// </summary>
        public MyDExGridFindForm(MyDExGridControl inputGrid):this()
        {
            this.myDExGrid = inputGrid;
        }
        #region 关闭事件
        /// <summary>
        /// Backing delegate for CloseEvent. Add and remove are synchronized on the instance.
        /// </summary>
        private EventHandler CloseEventHandlers;
	    public event EventHandler CloseEvent
	    {
	        //独占的加注事件监听
		    [MethodImpl(MethodImplOptions.Synchronized)]
		    add
		    {
                    CloseEventHandlers += value;
    	
		    }
	        //独占的加注事件取消
		    [MethodImpl(MethodImplOptions.Synchronized)]
		    remove
		    {
                    CloseEventHandlers -= value;
		    }
	    }

	    /// <summary>
	    /// 关闭事件的引发，外部终止事件源
	    /// </summary>
	    public void Raise_CloseEvent()
	    {
            // With no subscribers, raising the event does nothing.
            if (null == CloseEventHandlers)
            {
                return;
            }
            // When raised from a non-UI thread, the handlers are marshalled to the form's thread.
            if (InvokeRequired)
            {
                // Invoke waits until the handlers have finished on the form's thread before
                // returning.
                this.Invoke(CloseEventHandlers, new object[] { this, EventArgs.Empty });
            }
            else
            {
                CloseEventHandlers(this, EventArgs.Empty);
            }
	    }
        #endregion
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            // Handlers run after the form has been closed.
            Raise_CloseEvent();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (null == myDExGrid)
                return;
            // rowedFound holds the visible row index that is later focused. passedCnt counts only
            // the matches seen during this click and is compared against PassedCount.
            bool blnCanFit = false;
            int rowedFound=0;
            int colFound=0;
            int passedCnt=0;
            // True when this click starts from the first match. It only decides which not-found
            // message is shown.
            bool blnFoundFromFirst=PassedCount == 0;
            // The combo is bound to a table, so SelectedItem is a DataRowView. When nothing is
            // selected, the search stops here.
            DataRowView dr = (DataRowView)myComboBox1.SelectedItem;
            if (null == dr) return;
            // The "#ALL#" item searches every grid column, left to right within each row, and
            // counts every matching cell. For example, if row 0 matches in columns 1 and 3 and
            // PassedCount is 1, the second hit is taken and row 0 stays focused. Any other Value
            // names a single data column.
            if (dr["Value"].ToString().Equals("#ALL#"))
            {
                for(int i = 0;i<myDExGrid.MainGridView1.RowCount;i++)
                {
                    int n = myDExGrid.MainGridView1.GetDataSourceRowIndex(i);
                    for (int j = 0; j < myDExGrid.MainGridView1.Columns.Count; j++)
                    {
                        // DataSource must be a DataView or this cast throws. Values are read from
                        // its base Table by FieldName, so the raw stored value is compared rather
                        // than any text the grid displays.
                        object thisV = ((DataView)myDExGrid.MainGridView1.DataSource).Table.Rows[n][myDExGrid.MainGridView1.Columns[j].FieldName];
                        bool blnFit = false;
                        if (myCheckBox1.Checked) 
                        {
                            // Exact mode is case-insensitive and trims only the input. " Abc "
                            // matches "abc" but not "abc ".
                            blnFit = thisV.ToString().ToLower().Equals(myTextBox1.Text.Trim().ToLower());
                        }
                        else
                        {
                            // An input that is empty after trimming matches every row, because
                            // Contains("") is true.
                            blnFit = thisV.ToString().ToLower().Contains(myTextBox1.Text.Trim().ToLower()); 
                        }
                        if (blnFit)
                        {
                            passedCnt++;
                            if (passedCnt > PassedCount)
                            {
                                blnCanFit = true;
                                rowedFound = i;
                                colFound = j;
                                // Ends the column loop; the blnCanFit check after it ends the row
                                // loop as well.
                                break;
                            }
                        }
                    }
                    if(blnCanFit)
                    {
                        break;
                    }
                }
            }
            else
            {
                if (colFound < 0)
                    return;
                for (int i = 0; i < myDExGrid.MainGridView1.RowCount; i++)
                {
                    // Maps the visible row to its data-source row, so the search follows the
                    // grid's current sort and filter order.
                    int n = myDExGrid.MainGridView1.GetDataSourceRowIndex(i);
                    // The selected item's Value is used directly as the table column name.
                    object thisV = ((DataView)myDExGrid.MainGridView1.DataSource).Table.Rows[n][dr["Value"].ToString()];

                    bool blnFit = false;
                    if (myCheckBox1.Checked)
                    {
                        blnFit = thisV.ToString().ToLower().Equals(myTextBox1.Text.Trim().ToLower());
                    }
                    else
                    {
                        blnFit = thisV.ToString().ToLower().Contains(myTextBox1.Text.Trim().ToLower());
                    }
                    if (blnFit)
                    {
                        passedCnt++;
                        // Skips the matches already passed. With PassedCount 2, the third match is
                        // taken.
                        if (passedCnt > PassedCount)
                        {
                            blnCanFit = true;
                            rowedFound = i;
                            break;
                        }
                    }
                    if (blnCanFit)
                    {
                        break;
                    }
                }
            }
            if (blnCanFit)
            {
                // Focuses by the same visible index i that was used for counting, so the nth match
                // in display order is the one selected.
                myDExGrid.MainGridView1.FocusedRowHandle = rowedFound;
                // The next click skips one more match.
                PassedCount++;
            }
            else
            {
                // On a first pass, no row matches at all. Otherwise the end was reached after
                // earlier hits, and the count restarts so the next click searches from the top.
                if (blnFoundFromFirst)
                {
                    MsgBoxHelper.ShowInformation("没有找到符合条件的数据.");
                }
                else
                {
                    MsgBoxHelper.ShowInformation("没有找到符下一个符合条件的数据.\n继续查找将从头查找.");
                    this.PassedCount = 0;
                }
            }
        }

        private void MyDataGridFindForm_Load(object sender, EventArgs e)
        {
            if (null == myDExGrid)
                return;
            PassedCount = 0;

            // Each item is a DataRowView whose "Value" column names the data column;
            // buttonOk_Click reads it from SelectedItem.
            this.myComboBox1.DataSource = ConditionListDataTable.GetGridColumnTable(myDExGrid, false);
            this.myComboBox1.DisplayMember = "ValueName";
            this.myComboBox1.ValueMember = "Value";
        }

        /// <summary>
        /// Each change to the query restarts the count, so a PassedCount left from an earlier query
        /// can't cause matches of the new query to be skipped.
        /// </summary>
        private void myComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            PassedCount = 0;
        }

        private void myCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            PassedCount = 0;
        }

        private void myTextBox1_TextChanged(object sender, EventArgs e)
        {
            PassedCount = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter runs buttonOk_Click through AcceptButton and Esc runs buttonCancel_Click through
        /// CancelButton, so keyboard use follows the same find and close paths as the buttons. The
        /// combo is a DropDownList, so only columns from the bound table can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOk = new MyButton();
            this.buttonCancel = new MyButton();
            this.myLabel1 = new MyLabel();
            this.myTextBox1 = new MyTextBox();
            this.myComboBox1 = new MyComboBox();
            this.myLabel2 = new MyLabel();
            this.myCheckBox1 = new MyCheckBox();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(122, 120);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(97, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "查找下一处(&N)";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(237, 120);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(83, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "关闭(&C)";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // myLabel1
            // 
            this.myLabel1.AutoSize = true;
            this.myLabel1.Location = new System.Drawing.Point(28, 23);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new System.Drawing.Size(65, 12);
            this.myLabel1.TabIndex = 2;
            this.myLabel1.Text = "查找内容：";
            // 
            // myTextBox1
            // 
            this.myTextBox1.Location = new System.Drawing.Point(118, 20);
            this.myTextBox1.Name = "myTextBox1";
            this.myTextBox1.Size = new System.Drawing.Size(202, 21);
            this.myTextBox1.TabIndex = 3;
            this.myTextBox1.TextChanged += new EventHandler(this.myTextBox1_TextChanged);
            // 
            // myComboBox1
            // 
            this.myComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.myComboBox1.FormattingEnabled = true;
            this.myComboBox1.Location = new System.Drawing.Point(118, 58);
            this.myComboBox1.MaxDropDownItems = 16;
            this.myComboBox1.Name = "myComboBox1";
            this.myComboBox1.Size = new System.Drawing.Size(202, 20);
            this.myComboBox1.TabIndex = 4;
            this.myComboBox1.SelectedIndexChanged += new EventHandler(this.myComboBox1_SelectedIndexChanged);
            // 
            // myLabel2
            // 
            this.myLabel2.AutoSize = true;
            this.myLabel2.Location = new System.Drawing.Point(28, 61);
            this.myLabel2.Name = "myLabel2";
            this.myLabel2.Size = new System.Drawing.Size(41, 12);
            this.myLabel2.TabIndex = 5;
            this.myLabel2.Text = "范围：";
            // 
            // myCheckBox1
            // 
            this.myCheckBox1.AutoSize = true;
            this.myCheckBox1.Location = new System.Drawing.Point(30, 95);
            this.myCheckBox1.Name = "myCheckBox1";
            this.myCheckBox1.Size = new System.Drawing.Size(84, 16);
            this.myCheckBox1.TabIndex = 6;
            this.myCheckBox1.Text = "单元格匹配";
            this.myCheckBox1.UseVisualStyleBackColor = true;
            this.myCheckBox1.CheckedChanged += new EventHandler(this.myCheckBox1_CheckedChanged);
            // 
            // MyDExGridFindForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(351, 164);
            this.Controls.Add(this.myCheckBox1);
            this.Controls.Add(this.myLabel2);
            this.Controls.Add(this.myComboBox1);
            this.Controls.Add(this.myTextBox1);
            this.Controls.Add(this.myLabel1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Name = "MyDataGridFindForm";
            this.Text = "查找";
            this.Load += new EventHandler(this.MyDataGridFindForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
