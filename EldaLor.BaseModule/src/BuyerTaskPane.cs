/*
 * Shows organization types as a checklist and turns the user's ticks into a filter-condition
 * string. InitData must run first. It clears the frames, loads every VDefOrgType row, and for each
 * entry in the four parallel arrays adds a frame holding a CheckedListBox with items written as
 * "[id]name". MakeResult then finds each frame's list box and sets IsNoneSelection and
 * ResultString, which callers read afterwards. The arrays are read with the same index, so they
 * must stay the same length.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;

using VbPowerPack;

using EldaLor.CommonFunction;
using EldaLor.CommonConfig;
using EldaLor.CommonItfs;
using EldaLor.ServerDataModels;
using EldaLor.DataInvokeTool;
using EldaLor.DatabaseLibrary;
using EldaLor.ItfLogicEntity;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 采购人分类查询控件
    /// </summary>
    public partial class BuyerTaskPane:TaskPane
    {
        //分类依据
        private string[] PaneName = new string[] { "OrgType" };
        //分类解释
        private string[] PaneText = new string[] { "组织机构类型" };
        //分类标识,如地区代码
        private string[] IdCol = new string[] { "OrgType" };
        //分类名称,如地区名称
        private string[] NameCol = new string[] { "OrgTypeName" };

        /// <summary>
        /// 是否没有选择任何项
        /// </summary>
        public bool IsNoneSelection = true;

        /// <summary>
        /// 查询结果
        /// </summary>
        public string ResultString = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BuyerTaskPane()
        {
            this.Padding = 4;
            this.TOTAL_CHANGE_TIME = 100;
            //在设计模式下不加载
            if (this.DesignMode) return;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            //清空
            this.TaskFrames.Clear();

            //查询数据
            MyViewData myData = new MyViewData();
            // Fills myData's VDefOrgType table from the local view call; every list box below is
            // built from this table's default view.
            SharedConvert.ConvertDataSet(myData.VDefOrgType.TableName, myData, 
                SharedInvoke.GetInvokeType<ICommonView>(DataInvokeMode.Local).GetDataAll_VDefOrgType());

            // One frame per classification entry; the current arrays hold a single entry, so one
            // frame is built.
            for (int i = 0; i < this.PaneName.Length; i++)
            {
                TaskFrame tf = new TaskFrame();
                tf.Text = this.PaneText[i];
                tf.Name = this.PaneName[i];
                tf.Tag = this.PaneName[i];

                //加入CheckedListBox
                CheckedListBox clb = new CheckedListBox();
                // Tag holds the column name; MakeResult reads it back to name the column in the
                // condition.
                clb.Name = this.PaneName[i];
                clb.Tag = this.PaneName[i];
                clb.Location = new Point(0, 0);
                clb.Dock = DockStyle.Fill;
                clb.CheckOnClick = true;

                clb.Items.Clear();
                DataView dv = myData.VDefOrgType.DefaultView;
                for (int iRow = 0; iRow < dv.Count; iRow++)
                {
                    //设置CheckedListBox的值
                    clb.Items.Add("[" + dv[iRow][this.IdCol[i]].ToString() + "]" + dv[iRow][this.NameCol[i]].ToString(), CheckState.Unchecked);
                }

                tf.Controls.Add(clb);
                // Only the first frame starts expanded.
                if (i == 0)
                    tf.IsExpanded = true;
                else
                    tf.IsExpanded = false;

                this.TaskFrames.Add(tf);
            }
        }

        /// <summary>
        /// 生成查询条件字符串
        /// </summary>
        public void MakeResult()
        {
            this.IsNoneSelection = true;
            //清空
            this.ResultString = string.Empty;
            // With no frames, ResultString stays empty and IsNoneSelection stays true.
            if (this.TaskFrames.Count == 0) return;

            // lbs is indexed like TaskFrames; a frame without a CheckedListBox leaves a null slot,
            // which later loops skip.
            CheckedListBox[] lbs = new CheckedListBox[this.TaskFrames.Count];
            for (int i = 0; i < this.TaskFrames.Count; i++)
            {
                TaskFrame tf = this.TaskFrames[i];
                foreach (Control c in tf.Controls)
                {
                    if (c is CheckedListBox)
                    {
                        lbs[i] = (CheckedListBox)c;
                        break;
                    }
                }
            }

            //检查是否全没有选择
            for (int i = 0; i < lbs.Length; i++)
            {
                if (lbs[i] == null) continue;
                if (lbs[i].CheckedItems.Count != 0)
                {
                    this.IsNoneSelection = false;
                    break;
                }
            }
            // When nothing is ticked in any box, ResultString stays empty rather than holding an
            // all-true condition.
            if (this.IsNoneSelection) return;

            //不是全空,需要处理条件字符串
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.TaskFrames.Count; i++)
            {
                if (lbs[i] == null)
                    continue;

                //找出分组标题列
                CheckedListBox lb = lbs[i];
                string colName = lb.Tag.ToString();

                if (i == 0) sb.Append("(");

                // A box with no ticks adds "true", so the "and" chain between groups stays well
                // formed while placing no limit on that group.
                if (lb.CheckedItems.Count == 0)
                    sb.Append("true");
                else
                {
                    // Ticks within one box are joined with "or". For example, ticking "[01]A" and
                    // "[02]B" in a single frame gives "(OrgType='01'  or OrgType='02' )".
                    for (int j = 0; j < lb.CheckedItems.Count; j++)
                    {
                        //如果是第一项(必存在),则不加and
                        if (j == 0)
                        {
                            sb.Append(colName + "='" + this.GetSplitId(lb.CheckedItems[j].ToString()) + "' ");
                        }
                        else
                        {
                            sb.Append(" or " + colName + "='" + this.GetSplitId(lb.CheckedItems[j].ToString()) + "' ");
                        }
                    }
                }

                // The last frame closes the group; any other frame closes it and opens the next
                // group joined by "and".
                if (i == this.TaskFrames.Count - 1)
                {
                    sb.Append(")");
                }
                else
                {
                    sb.Append(") and (");
                }

            }

            this.ResultString = sb.ToString();

        }
        //去掉[]
        private string GetSplitId(string instr)
        {
            string s = instr;
            string[] ss;
            // For example, "[01]A" splits into "", "01" and "A", so ss[1] is the id "01".
            ss = s.Split(new char[] { '[', ']' });
            // Doubling single quotes keeps a quote inside the id within the quoted literal that
            // MakeResult builds.
            if (ss.Length > 0)
                return ss[1].Trim().Replace("'", "''");
            else
                return string.Empty;
        }
    }
}
