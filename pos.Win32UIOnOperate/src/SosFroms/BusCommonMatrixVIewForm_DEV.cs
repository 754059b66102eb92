/*
 * Shows a read-only grid that pivots bill detail lines into one row per style and colour, with one
 * integer column per size and a final total column. The constructor copies the detail table into a
 * fresh data set of the given type. MakeMatrix then builds from it the pivot table that the grid
 * binds to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace pos.Win32UIOnOperate.SosFroms
{
	/// <summary>
	/// 单据明细的矩阵：每行一个款号和颜色，每列一个尺码，格中为该数量列的合计
	/// </summary>
	public class BusCommonMatrixVIewForm_DEV : Form
	{
		private DataGridView gridMatrix;

		/// <param name="data">单据明细所在的数据集</param>
		/// <param name="dataSetType">数据集的类型，矩阵按其结构复制明细</param>
		/// <param name="tableName">明细表名，须有Style、Clr、Size列</param>
		/// <param name="qtyColumn">数量列</param>
		public BusCommonMatrixVIewForm_DEV(DataSet data, Type dataSetType, string tableName, string qtyColumn)
		{
			InitializeComponent();
			DataSet lines = (DataSet)Activator.CreateInstance(dataSetType);
			lines.Merge(data.Tables[tableName]);
			this.gridMatrix.DataSource = MakeMatrix(lines.Tables[tableName], qtyColumn);
			this.Text = "矩阵查看 - " + qtyColumn;
		}

		private static DataTable MakeMatrix(DataTable lines, string qtyColumn)
		{
			DataTable matrix = new DataTable("Matrix");
			matrix.Columns.Add("款号");
			matrix.Columns.Add("颜色");
			Dictionary<string, DataRow> rows = new Dictionary<string, DataRow>();
			foreach (DataRow line in lines.Rows)
			{
				if (line.RowState == DataRowState.Deleted) continue;
				string size = line["Size"].ToString();
				if (!matrix.Columns.Contains(size))
				{
					// A size seen for the first time becomes a new column. DefaultValue covers
					// only rows added later, so rows already created get 0 here; otherwise the int
					// cast below would meet DBNull.
					matrix.Columns.Add(size, typeof(int)).DefaultValue = 0;
					foreach (DataRow added in matrix.Rows)
					{
						added[size] = 0;
					}
				}
				string key = line["Style"] + "\t" + line["Clr"];
				DataRow row;
				if (!rows.TryGetValue(key, out row))
				{
					row = matrix.NewRow();
					row["款号"] = line["Style"];
					row["颜色"] = line["Clr"];
					matrix.Rows.Add(row);
					rows.Add(key, row);
				}
				int qty = line[qtyColumn] == DBNull.Value ? 0 : Convert.ToInt32(line[qtyColumn]);
				row[size] = (int)row[size] + qty;
			}
			DataColumn total = matrix.Columns.Add("合计", typeof(int));
			foreach (DataRow row in matrix.Rows)
			{
				int sum = 0;
				// Sums the columns from index 2 up to, but not including, the total column, which
				// covers every size column. For example, S=2 and M=3 give 5.
				for (int i = 2; i < matrix.Columns.Count - 1; i++)
				{
					sum += (int)row[i];
				}
				row[total] = sum;
			}
			return matrix;
		}

		private void InitializeComponent()
		{
			this.gridMatrix = new DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.gridMatrix)).BeginInit();
			this.SuspendLayout();
			// 
			// gridMatrix
			// 
			this.gridMatrix.AllowUserToAddRows = false;
			this.gridMatrix.Dock = DockStyle.Fill;
			this.gridMatrix.ReadOnly = true;
			// 
			// BusCommonMatrixVIewForm_DEV
			// 
			this.ClientSize = new Size(600, 300);
			this.Controls.Add(this.gridMatrix);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "矩阵查看";
			((System.ComponentModel.ISupportInitialize)(this.gridMatrix)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
