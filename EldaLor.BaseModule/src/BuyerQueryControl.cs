/*
 * Lets the user pick buyers by moving rows between two grids: the left grid shows a filtered copy
 * of the buyer data cached in the organization tree, and the right grid holds the picks. On load
 * the cached data is copied into _buyerdata, and each query copies it again into the left table
 * before applying the task pane's filter or a typed prefix filter. Move handlers import rows into
 * the other table, skipping BuyerIds already there, delete them from the source and commit both
 * tables with AcceptChanges. In single-select mode the right grid fills its panel and mirrors the
 * left grid's visible rows. MakeSelectedBuyerIds joins the chosen BuyerIds with SPLITSTRING.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using EldaLor.ServerDataModels;

namespace EldaLor.BaseModule
{
	/// <summary>
	/// 选择内容类
	/// SPLITSTRING常量表示拼成的字符串可以添加的分隔字符串
	/// 可以按特定的规则对查询出来的数据进行分类，并按照否配置返回出来的数据
	/// 可以选择是否多选
	/// </summary>
	public partial class BuyerQueryControl : UserControl
	{
		#region Field Members
		/// <summary>
		/// buyerdataLeft is replaced by InitBuyerIdLeft with a fresh copy, but buyerdataRight keeps
		/// one instance for the control's life and is only cleared, so the right grid's binding and
		/// ReturnedData stay on the same object.
		/// </summary>
		MyBuyerData buyerdataLeft = new MyBuyerData(), buyerdataRight = new MyBuyerData();
		/// <summary>
		/// Master copy taken on load; nothing here edits it, so each query copies it again and the
		/// all-buyers result lists every row in it.
		/// </summary>
		MyBuyerData _buyerdata = new MyBuyerData();
		bool _multiSelect = true;
		public const string SPLITSTRING = ",";
		string _selectedBuyerIds = string.Empty;
		#endregion

		#region Constructor
		public BuyerQueryControl()
		{
			InitializeComponent();

			if (this.DesignMode) return;

			cbAllStore.Checked = false;
			cbInputBuyerId.Checked = false;
		}
		#endregion

		public bool MultiSelect
		{
			get { return _multiSelect; }
			set 
			{ 
				_multiSelect = value;
				// The right grid shares myPanel1 with the left grid and move buttons, so docking
				// it to fill covers them and leaves a single result list.
				if (!_multiSelect)
				{
					myGridRight.Dock = DockStyle.Fill;
					myGridRight.MultiSelect = false;
					cbAllStore.Visible = false;
				}
				else
				{
					myGridRight.Dock = DockStyle.None;
					myGridRight.MultiSelect = true;
				}
			}
		}

		#region Form Method
		private void BuyerQueryControl_Load(object sender, EventArgs e)
		{
			if (this.DesignMode) return;

			//初始化下拉选择框类型
			OrganizationTree tree = SharedCacheData.GetValue<OrganizationTree>("MyOrgTreeCache");
			// Returning here leaves both grids with no columns and no data.
			if (tree == null) return;
			_buyerdata = tree.UserBuyerData.Copy() as MyBuyerData;
			if (_buyerdata == null) return;

			// InitGridViews adds the columns and binds the left grid to the initial empty table;
			// InitBuyerIdLeft must follow to rebind it to the real copy.
			InitGridViews();
			buyerTaskPane1.InitData();

			//初始化经销商DataGridView
			InitBuyerIdLeft();

			// Called directly because CheckedChanged does not fire when a value set in the
			// constructor was already false, so the enabled states would otherwise stay at their
			// designer values.
			cbAllStore_CheckedChanged(sender, e);
			cbInputBuyerId_CheckedChanged(sender, e);

			if (!MultiSelect)
			{
				Copy2Right();
			}
		}

		//清空主要是为了克服设计器显示的问题
		private void InitGridViews()
		{
			myGridLeft.OwnerForm = ParentForm;
			myGridLeft.DataBindings.Clear();
			myGridLeft.Columns.Clear();
			myGridLeft.AddTextBoxColumn(buyerdataLeft.TDefBuyer.BuyerIdColumn.ColumnName, "经销商", 90);
			myGridLeft.AddTextBoxColumn(buyerdataLeft.TDefBuyer.BuyerNameColumn.ColumnName, "经销商名称", 100);
			myGridLeft.MyDataSource.DataSource = buyerdataLeft;
			myGridLeft.MyDataSource.DataMember = buyerdataLeft.TDefBuyer.TableName;
			// Sorting by the buyer id column lists both grids in id order, whatever order the rows
			// have in their tables.
			myGridLeft.MyDataSource.Sort = buyerdataLeft.TDefBuyer.BuyerIdColumn.ColumnName;

			myGridRight.OwnerForm = ParentForm;
			myGridRight.DataBindings.Clear();
			myGridRight.Columns.Clear();
			myGridRight.AddTextBoxColumn(buyerdataRight.TDefBuyer.BuyerIdColumn.ColumnName, "经销商", 90);
			myGridRight.AddTextBoxColumn(buyerdataRight.TDefBuyer.BuyerNameColumn.ColumnName, "经销商名称", 100);
			myGridRight.MyDataSource.DataSource = buyerdataRight;
			myGridRight.MyDataSource.DataMember = buyerdataRight.TDefBuyer.TableName;
			myGridRight.MyDataSource.Sort = buyerdataRight.TDefBuyer.BuyerIdColumn.ColumnName;
		}
		#endregion

		#region LeftGrid Method
		//初始化经销商左边grid框经销商grid
		private void InitBuyerIdLeft()
		{
			// A fresh copy undoes earlier moves out of the left table, while the right table keeps
			// its rows, so after a query a buyer can show in both grids.
			buyerdataLeft = _buyerdata.Copy() as MyBuyerData;
			myGridLeft.MyDataSource.DataSource = buyerdataLeft;
			myGridLeft.MyDataSource.DataMember = buyerdataLeft.TDefBuyer.TableName;
			myGridLeft.MyDataSource.Sort = buyerdataLeft.TDefBuyer.BuyerIdColumn.ColumnName;
		}
		#endregion

		//界面方法，清除gridView的数据，调用主控件方法返回数据
		private void buttonQuery_Click(object sender, EventArgs e)
		{
			InitBuyerIdLeft();
			//对经销商进行分类处理
			this.buyerTaskPane1.MakeResult();
			//对选择的数据加条件
			myGridLeft.MyDataSource.RemoveFilter();
			// With nothing picked in the task pane the left grid stays unfiltered and shows every
			// buyer.
			if (!this.buyerTaskPane1.IsNoneSelection)
			{
				myGridLeft.MyDataSource.Filter = this.buyerTaskPane1.ResultString;
			}

			if (!MultiSelect)
			{
				Copy2Right();
			}
		}

		//界面方法，移动所选经销商到右边grid
		private void button2Right_Click(object sender, EventArgs e)
		{
			// Committing first removes rows still marked Deleted, since reading BuyerId from a
			// Deleted row throws during the scans in Move2Right.
			buyerdataLeft.AcceptChanges();
			buyerdataRight.AcceptChanges();
			foreach (DataGridViewRow row in myGridLeft.SelectedRows)
			{
				Move2Right(row);
			}
			buyerdataLeft.AcceptChanges();
			buyerdataRight.AcceptChanges();
		}
		private void Move2Right(DataGridViewRow gridrow)
		{
			// DataBoundItem is a DataRowView because the grid is bound through its data source to
			// the TDefBuyer table.
			MyBuyerData.TDefBuyerRow leftdataitem = (MyBuyerData.TDefBuyerRow)((DataRowView)gridrow.DataBoundItem).Row;
			if (leftdataitem == null) return;
			bool findresult = false;
			for (int i = 0; i < buyerdataRight.TDefBuyer.Rows.Count; i++)
			{
				if (buyerdataRight.TDefBuyer[i].BuyerId == leftdataitem.BuyerId)
				{
					findresult = true;
					break;
				}
			}
			if (!findresult)
			{
				// Importing comes before Delete because ImportRow copies the row state, and a
				// deleted row would arrive on the right as Deleted.
				buyerdataRight.TDefBuyer.ImportRow(leftdataitem);
			}
			// The source row is deleted even when its BuyerId was already on the right, so a
			// duplicate pick simply leaves the left grid; the AcceptChanges afterwards removes it
			// from the table.
			leftdataitem.Delete();
		}

		//界面方法，移动所选经销商到左边grid
		private void button2Left_Click(object sender, EventArgs e)
		{
			buyerdataLeft.AcceptChanges();
			buyerdataRight.AcceptChanges();
			foreach (DataGridViewRow row in myGridRight.SelectedRows)
			{
				Move2Left(row);
			}
			buyerdataLeft.AcceptChanges();
			buyerdataRight.AcceptChanges();
		}
		private void Move2Left(DataGridViewRow gridrow)
		{
			// Mirror of Move2Right with the two tables swapped.
			MyBuyerData.TDefBuyerRow rightdataitem = (MyBuyerData.TDefBuyerRow)((DataRowView)gridrow.DataBoundItem).Row;
			if (rightdataitem == null) return;
			bool findresult = false;
			for (int i = 0; i < buyerdataLeft.TDefBuyer.Rows.Count; i++)
			{
				if (buyerdataLeft.TDefBuyer[i].BuyerId == rightdataitem.BuyerId)
				{
					findresult = true;
					break;
				}
			}
			if (!findresult)
			{
				buyerdataLeft.TDefBuyer.ImportRow(rightdataitem);
			}
			rightdataitem.Delete();
		}

		//界面方法，移动全部经销商到右边grid
		private void button2RightAll_Click(object sender, EventArgs e)
		{
            buyerdataLeft.AcceptChanges();
            buyerdataRight.AcceptChanges();
            // Rows holds only the rows that pass the current filter, so if the filter matches 3 of
            // 10 buyers only those 3 are copied.
            foreach (DataGridViewRow row in myGridLeft.Rows)
			{
                MyBuyerData.TDefBuyerRow leftdataitem = (MyBuyerData.TDefBuyerRow)((DataRowView)row.DataBoundItem).Row;
                if (leftdataitem == null) return;
                bool findresult = false;
                for (int i = 0; i < buyerdataRight.TDefBuyer.Rows.Count; i++)
                {
                    if (leftdataitem.BuyerId == buyerdataRight.TDefBuyer[i].BuyerId)
                    {
                        findresult = true;
                        break;
                    }
                }
                if (!findresult)
                {
                    buyerdataRight.TDefBuyer.ImportRow(leftdataitem);
                }
			}

			// Only the visible rows are on the right, so only they leave the left table.
			foreach (DataRow row in buyerdataLeft.TDefBuyer.Select(myGridLeft.MyDataSource.Filter)) row.Delete();
			// With a null or empty filter, DataTable.Select returns every row, so the whole left
			// table was marked deleted; committing here removes those rows.
			buyerdataLeft.AcceptChanges();
			buyerdataRight.AcceptChanges();
		}

		//界面方法，移动全部经销商到左边grid
		private void button2LeftAll_Click(object sender, EventArgs e)
		{
            buyerdataLeft.AcceptChanges();
            buyerdataRight.AcceptChanges();
            foreach (DataGridViewRow row in myGridRight.Rows)
            {
                MyBuyerData.TDefBuyerRow rightdataitem = (MyBuyerData.TDefBuyerRow)((DataRowView)row.DataBoundItem).Row;
                if (rightdataitem == null) return;
                bool findresult = false;
                for (int i = 0; i < buyerdataLeft.TDefBuyer.Rows.Count; i++)
                {
                    if (rightdataitem.BuyerId == buyerdataLeft.TDefBuyer[i].BuyerId)
                    {
                        findresult = true;
                        break;
                    }
                }
                if (!findresult)
                {
                    buyerdataLeft.TDefBuyer.ImportRow(rightdataitem);
                }
			}

			// Clear removes the rows outright instead of marking them Deleted, and the bound
			// instance stays the same.
			buyerdataRight.Clear();
			buyerdataLeft.AcceptChanges();
			buyerdataRight.AcceptChanges();
		}

		private void cbInputBuyerId_CheckedChanged(object sender, EventArgs e)
		{
			// Manual entry and the query button exclude each other: one filters by typed prefix,
			// the other by the task pane.
			bool enabled = cbInputBuyerId.Checked;
			textBuyerId.Enabled = enabled;
			buttonQuery.Enabled = !enabled;
		}

		private void textBuyerId_KeyPress(object sender, KeyPressEventArgs e)
		{
			// '\r' is the Enter key, so the filter is applied only when input is finished.
			if (e.KeyChar == '\r')
			{
				//在经销商filter中进行手工输入
				string strFilter = buyerdataLeft.TDefBuyer.BuyerIdColumn.ColumnName + " like '" + MyPickerUIControl.EscapeLikeValue(textBuyerId.Text.Trim()) + "*' ";
				//首先清空原有条件
				myGridLeft.MyDataSource.RemoveFilter();
				// Typing " A01 " gives "<buyer id column> like 'A01*' ", a prefix match; it
				// replaces any task pane filter but does not copy the left table again, so buyers
				// moved right stay absent.
				myGridLeft.MyDataSource.Filter = strFilter;

				if (!MultiSelect)
				{
					Copy2Right();
				}
			}
		}

		private void cbAllStore_CheckedChanged(object sender, EventArgs e)
		{
			// Ticking all buyers locks the grids, move buttons and task pane; rows already on the
			// right remain, but MakeSelectedBuyerIds ignores them in this mode.
			bool enabled = !cbAllStore.Checked;
			//对控件属性控制
			buttonQuery.Enabled = enabled;
			myGridLeft.Enabled = enabled;
			myGridRight.Enabled = enabled;
			button2Left.Enabled = enabled;
			button2LeftAll.Enabled = enabled;
			button2Right.Enabled = enabled;
			button2RightAll.Enabled = enabled;
			cbInputBuyerId.Enabled = enabled;
			// Unticking manual entry raises its CheckedChanged handler only when the box was
			// ticked before.
			cbInputBuyerId.Checked = false;
			buyerTaskPane1.Enabled = enabled;
		}

		/// <summary>
		/// 用于返回被选中的经销商,并非所查询到的经销商
		/// </summary>
		public string SelectedBuyerIds
		{
			// Filled only by MakeSelectedBuyerIds in multi-select mode; in single-select mode the
			// id is returned without being stored here.
			get { return _selectedBuyerIds; }
			set { _selectedBuyerIds = value; }
		}

        /// <summary>
        /// 返回经销商数据,可能不包含"所有经销商"
        /// </summary>
        public MyBuyerData ReturnedData
        {
            get
            {
                // Holds only the right grid's picks; ticking all buyers does not fill it with the
                // full list.
                return buyerdataRight;
            }
        }


		/// <summary>
		/// 拼出选择的经销商字符串
		/// </summary>
		public string MakeSelectedBuyerIds()
		{
			if (!MultiSelect)
			{
				// CurrentRow is null when the right grid has no rows, for example when the last
				// query matched nothing.
				if (this.myGridRight.CurrentRow == null)
				{
					MessageBox.Show("请选择或查询经销商!");
					return string.Empty;
				}
				
				MyBuyerData.TDefBuyerRow dataRow = (MyBuyerData.TDefBuyerRow)((DataRowView)myGridRight.CurrentRow.DataBoundItem).Row;

				return dataRow.BuyerId;
			}
			else
			{
				//检查到勾选“所有经销商”，则返回所有经销商拼出的字符串
				if (cbAllStore.Checked)
				{
					StringBuilder buyerids = new StringBuilder();
					// Separator goes only between items: three buyers A, B, C give "A,B,C"; an
					// empty table gives an empty string.
					for (int i = 0; i < _buyerdata.TDefBuyer.Count; i++)
					{
						buyerids.Append(_buyerdata.TDefBuyer[i].BuyerId.Trim());
						if (i < _buyerdata.TDefBuyer.Count - 1)
						{
							buyerids.Append(SPLITSTRING);
						}
					}
					SelectedBuyerIds = buyerids.ToString();
				}
				else
				{
					//没有勾选“所有经销商”，则返回右框中的数据返回
					StringBuilder buyerids = new StringBuilder();
					// Rows are joined in table order, which is the order they were imported, not
					// the grid's sorted order; unlike the all-buyers branch the ids are not
					// trimmed.
					for (int i = 0; i < buyerdataRight.TDefBuyer.Rows.Count; i++)
					{
						buyerids.Append(buyerdataRight.TDefBuyer[i].BuyerId);
						if (i < buyerdataRight.TDefBuyer.Rows.Count - 1)
						{
							buyerids.Append(SPLITSTRING);
						}
					}
					SelectedBuyerIds = buyerids.ToString();
				}
				return SelectedBuyerIds;
			}
		}

		private void myGridLeft_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// RowIndex is -1 for a double click on the column header.
			if (e.RowIndex < 0) return;

			Move2Right(myGridLeft.Rows[e.RowIndex]);
            buyerdataLeft.AcceptChanges();
            buyerdataRight.AcceptChanges();
		}

		private void myGridRight_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// In single-select mode the right grid is the result list, so a double click there
			// must not move its rows back.
			if (!MultiSelect) return;
			if (e.RowIndex < 0) return;

			Move2Left(myGridRight.Rows[e.RowIndex]);
            buyerdataLeft.AcceptChanges();
            buyerdataRight.AcceptChanges();
		}

		#region 工具
		private void Copy2Right()
		{
			buyerdataLeft.AcceptChanges();
			buyerdataRight.AcceptChanges();
			// Clearing first makes the right table match the left grid's visible rows exactly; the
			// left rows are copied, not deleted.
			buyerdataRight.Clear();
            foreach (DataGridViewRow row in myGridLeft.Rows)
            {
                MyBuyerData.TDefBuyerRow leftdataitem = (MyBuyerData.TDefBuyerRow)((DataRowView)row.DataBoundItem).Row;
                if (leftdataitem == null) return;
                bool findresult = false;
                for (int i = 0; i < buyerdataRight.TDefBuyer.Rows.Count; i++)
                {
                    if (leftdataitem.BuyerId == buyerdataRight.TDefBuyer[i].BuyerId)
                    {
                        findresult = true;
                        break;
                    }
                }
                if (!findresult)
                {
                    buyerdataRight.TDefBuyer.ImportRow(leftdataitem);
                }
            }
			buyerdataLeft.AcceptChanges();
			buyerdataRight.AcceptChanges();
		}
		#endregion
	}
}
