/*
 * Builds a pane of four collapsible checklists (buyers, areas, store types, store flags) from data
 * tables, then turns the checked entries into the text of a where condition. InitData must run
 * first: it fills TaskFrames, which MakeResult later walks to find each checklist. MakeResult
 * joins the ids checked in one list with "or" and joins the lists with "and". The outcome is left
 * in IsNoneSelection and ResultString.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using VbPowerPack;
using EldaLor.ServerDataModels;
using EldaLor.ModuleServiceFramework;
using EldaLor.CommonFunction;
namespace EldaLor.BaseModule
{
    public class StoreTaskPane : TaskPane
    {
        /// <summary>
        /// These four arrays are parallel by index: entry i names the pane, its caption, and the id
        /// and name columns read from the i-th table in InitData.
        /// </summary>
        private string[] PaneName = new string[] { "BuyerId", "Area", "StoreType", "StoreFlag"};
        private string[] PaneText = new string[] { "经销商", "销售区域", "店仓类别", "店仓性质" };
        private string[] IdCol = new string[] { "BuyerId", "Area", "StoreType", "StoreFlag" };
        private string[] NameCol = new string[] { "BuyerName", "AreaName", "StoreTypeName", "FlagName" };

        /// <summary>
        /// 是否没有选择
        /// </summary>
        public bool IsNoneSelection = true;

        /// <summary>
        /// 返回选择的where条件部分文本
        /// </summary>
        public string ResultString = string.Empty;

        public StoreTaskPane()
        {
            //继续初始参数
            this.Padding = 4;
            this.TOTAL_CHANGE_TIME = 100;
            if (this.DesignMode) return;
        }

        /// <summary>
        /// 此处数据显示默认都是只读，用于各种报表，进销存
        /// </summary>
        /// <param name="data1"></param>
        /// <param name="data2"></param>
        public void InitData(MyStoreData data1, MyBuyerData data2)
        {
            //Clear
            this.TaskFrames.Clear();

            //Check
            if (null == data1 || null == data2) return;

            // Table order must match the arrays above: the buyer table comes from data2 and the
            // other three from data1.
            DataTable[] dts = new DataTable[] { data2.TDefBuyer, data1.TDefArea, data1.TDefStoreType, data1.TDefStoreFlag };
            for (int i = 0; i < this.PaneName.Length; i++)
            {
                //窗格
                TaskFrame oTaskFrame = new TaskFrame();
                oTaskFrame.Text = this.PaneText[i];
                oTaskFrame.Name = this.PaneName[i];
                oTaskFrame.Tag = this.PaneName[i];
                
                //文件Panel
                CheckedListBox oCheckedListBox = new CheckedListBox();
                oCheckedListBox.Name = this.PaneName[i];
                oCheckedListBox.Tag = this.PaneName[i];
                oCheckedListBox.Location = new Point(0, 0);
                oCheckedListBox.Dock = DockStyle.Fill;
                oCheckedListBox.CheckOnClick = true;

                //数据初始
                oCheckedListBox.Items.Clear();
                DataView dv = dts[i].DefaultView;
                for (int j = 0; j < dv.Count; j++)
                {
                    // Each item is shown as "[id]name"; GetSplitId depends on this bracket format
                    // to recover the id.
                    oCheckedListBox.Items.Add("[" + dv[j][this.IdCol[i]].ToString() + "]" + dv[j][this.NameCol[i]].ToString(), CheckState.Unchecked);
                }

                //添加进入
                oTaskFrame.Controls.Add(oCheckedListBox);
                //是否第一个展开
                if (i == 0) oTaskFrame.IsExpanded = true; else oTaskFrame.IsExpanded = false;
                this.TaskFrames.Add(oTaskFrame);
            }
        }

        /// <summary>
        /// 将要显示的查看
        /// </summary>
        public void MakeResult()
        {
            IsNoneSelection = true;
            ResultString = string.Empty;
            if (this.TaskFrames.Count == 0) return;

            // Slots line up with TaskFrames by index; a frame holding no CheckedListBox leaves its
            // slot null, and later loops skip it.
            CheckedListBox[] listBoxes = new CheckedListBox[this.TaskFrames.Count];
            for (int i = 0; i < this.TaskFrames.Count; i++)
            {
                TaskFrame oTaskFrame = this.TaskFrames[i];
                foreach (Control a in oTaskFrame.Controls)
                    if (a is CheckedListBox) { listBoxes[i] = (CheckedListBox)a; break; }
            }

            //--判断是不是有
            for (int i = 0; i < listBoxes.Length; i++)
            {
                // One checked item in any list is enough to build a condition; if none is checked,
                // ResultString stays empty.
                if (null == listBoxes[i]) continue;
                if (listBoxes[i].CheckedItems.Count == 0) continue;
                IsNoneSelection = false;
                break;
            }

            if (IsNoneSelection == false)
            {
                StringBuilder oSQL = new StringBuilder();
                
                for (int i = 0; i < this.TaskFrames.Count; i++)
                {
                    if (null == listBoxes[i]) continue;

                    CheckedListBox listBox = listBoxes[i];
                    // The tag holds the PaneName entry, which doubles as the column name in the
                    // condition.
                    String tag = listBox.Tag.ToString();
                    if (i == 0) oSQL.Append("(");
                    // A list with nothing checked adds "true", so it does not narrow the result.
                    // For example, with buyers A1 and A2 checked and nothing else, the text
                    // becomes "(BuyerId='A1'  or BuyerId='A2' ) and (true) and (true) and (true)".
                    if (listBox.CheckedItems.Count == 0) oSQL.Append("true"); //不选择条件全部都是
                    else
                    {
                        for (int j = 0; j < listBox.CheckedItems.Count; j++)
                        {
                            if (j == 0)
                            {
                                // Doubling single quotes keeps an id that contains a quote inside
                                // its quoted literal.
                                oSQL.Append(tag + "='" + this.GetSplitId(listBox.CheckedItems[j].ToString()).Replace("'", "''") +"' ");
                            }
                            else
                            {
                                oSQL.Append(" or " + tag + "='" + this.GetSplitId(listBox.CheckedItems[j].ToString()).Replace("'", "''") + "' ");
                            }
                        }
                    }

                    // Only the last frame closes the final group; each earlier frame closes its
                    // group and opens the next one with "and".
                    if (i == this.TaskFrames.Count - 1)
                    {
                        oSQL.Append(")");
                    }
                    else
                    {
                        oSQL.Append(") and (");
                    }
                }

                //返回结果
                ResultString = oSQL.ToString();
            }
        }

        /// <summary>
        /// 按照格式形成 "[Ia23]text" 的结构了，获取前面的编码结果
        /// </summary>
        /// <param name="instr"></param>
        /// <returns></returns>
        private string GetSplitId(string instr)
        {
            // Splitting on both brackets turns "[Ia23]text" into {"", "Ia23", "text"}, so the id
            // is at index 1.
            string[] op = instr.Split( '[' , ']'  );
            if (op.Length > 0) return op[1].Trim();
            return string.Empty;
        }



    }
}
