/*
 * Shows one collapsible frame per attribute definition, each holding a checked list of that
 * attribute's values, and turns the user's ticks into a filter expression. InitData rebuilds the
 * frames from an attribute data set and sets AttribPrefix. MakeResult later reads the ticked
 * items, sets IsNoneSelection and writes the expression to ResultString. List items are shown as
 * "[code]name", and GetSplitId extracts the code again while the expression is built.
 */
using EldaLor.ServerDataModels;
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

namespace EldaLor.BaseModule
{
    /// <summary>
    /// 显示货品属性
    /// </summary>
    public class StyleAttribTaskPane : VbPowerPack.TaskPane
    {
        /// <summary>
        /// 过滤条件生成时的前缀
        /// </summary>
        public string AttribPrefix = string.Empty;

        /// <summary>
        /// 是否任何数据都没有选择
        /// </summary>
        public bool IsNoneSelection = true;

        /// <summary>
        /// 生成的为结果
        /// </summary>
        public string ResultString = string.Empty;

        public StyleAttribTaskPane()
            : base()
        {
            this.Padding = 4;
            this.TOTAL_CHANGE_TIME = 100;
        }

        /// <summary>
        /// 加入数据
        /// </summary>
        /// <param name="data">结果集</param>
        public void InitData( MyAttribData data )
        {
            // Removes frames from an earlier call so repeated loads do not stack up.
            this.TaskFrames.Clear();

            for(int i = 0; i < data.TDefAttribDef.Rows.Count; i++)
            {
                EldaLor.ServerDataModels.MyAttribData.TDefAttribDefRow atribdef = data.TDefAttribDef[i];

                VbPowerPack.TaskFrame f = new  VbPowerPack.TaskFrame();
                f.Name = "_" + atribdef.AttribDefId.ToString();
                f.Text = atribdef.AttribDefName;
                // The frame and list box Tags hold the attribute definition id; MakeResult reads
                // it from the list box to name the field in the filter.
                f.Tag = atribdef.AttribDefId;

                CheckedListBox listBox = new CheckedListBox();
                listBox.Name = "_" + atribdef.AttribDefId.ToString();
                listBox.Location = new Point(0, 0);
                listBox.Dock = DockStyle.Fill;
                listBox.CheckOnClick = true;
                listBox.Items.Clear();
                listBox.Tag = atribdef.AttribDefId;

                //得到
                DataView dv = data.TDefAttrib.DefaultView;
                // Narrows the table's DefaultView to this definition's values. The view is shared,
                // so after the loop its filter is still set to the last definition.
                dv.RowFilter = data.TDefAttrib.AttribDefIdColumn.ColumnName + "='" + atribdef.AttribDefId + "' ";
                for( int j = 0; j < dv.Count; j++ )
                {
                    // The text is "[code]name"; GetSplitId depends on this form to recover the
                    // code.
                    listBox.Items.Add("[" + dv[j][data.TDefAttrib.AttribCodeColumn.ColumnName].ToString() + "]" +
                        dv[j][data.TDefAttrib.AttribNameColumn.ColumnName].ToString(), CheckState.Unchecked);
                }

                f.Controls.Add(listBox);

                // Only the first frame opens expanded.
                if(i == 0)
                    f.IsExpanded = true;
                else
                    f.IsExpanded = false;

                this.TaskFrames.Add(f);
            }

            // MakeResult names each field as this prefix plus the definition id, e.g. "Attrib1";
            // before InitData runs the prefix is empty.
            AttribPrefix = "Attrib";
        }

        /// <summary>
        /// 返回条件
        /// </summary>
        public void MakeResult()
        {
            // Reset first, so an early return leaves no result from a previous call.
            this.IsNoneSelection = true;
            this.ResultString = string.Empty;

            //过滤规则为
            //(AttribId='' AttribId)
            //and (AttribId='')
            //and (AttribId='' or AttribId='')

            //生成框
            if( this.TaskFrames.Count == 0 ) return;
            // Holds the first CheckedListBox of each frame, at the frame's index. A frame without
            // one leaves a null slot that the later loops skip.
            CheckedListBox[] cbs = new CheckedListBox[this.TaskFrames.Count];
            for( int i = 0; i < this.TaskFrames.Count; i++ )
            {
                VbPowerPack.TaskFrame f = this.TaskFrames[i];
                foreach( Control c in f.Controls )
                {
                    if( c is CheckedListBox )
                    {
                        cbs[i] = c as CheckedListBox;
                        break;
                    }
                }
            }

            //判断是否有选择
            for( int i = 0; i < cbs.Length; i++ )
            {
                if( cbs[i] == null )
                    continue;

                if( cbs[i].CheckedItems.Count != 0 )
                {
                    this.IsNoneSelection = false;
                    break;
                }
            }
            // With nothing ticked anywhere, ResultString stays empty.
            if( this.IsNoneSelection == true ) return;

            //生成条件
            StringBuilder builder = new StringBuilder();
            // Example: frames with ids 1 and 2, where "[R]Red" and "[B]Blue" are ticked in the
            // first and nothing in the second, give "(Attrib1='R'  or Attrib1='B' ) and (true)".
            for( int i = 0; i < this.TaskFrames.Count; i++ )
            {
                if( cbs[i] == null )
                    continue;

                CheckedListBox listBox = cbs[i];
                string attribId = listBox.Tag.ToString();
                string attribName = this.AttribPrefix+attribId;
                if( i == 0 ) builder.Append("(");

                //如果没有选择
                if( listBox.CheckedItems.Count == 0 )
                    builder.Append("true");
                else
                {
                    //开始选择
                    for( int j = 0; j < listBox.CheckedItems.Count; j++ )
                    {
                        // A list with nothing ticked contributes "true", so it does not narrow the
                        // result; ticked values within one attribute are joined with or.
                        if( j == 0 )
                        {
                            builder.Append(attribName + "='" + this.GetSplitId(listBox.CheckedItems[j].ToString()) + "' ");
                        }
                        else
                        {
                            builder.Append(" or " +attribName +"='"+this.GetSplitId( listBox.CheckedItems[j].ToString())+"' ");
                        }
                    }
                }

                // Groups are joined with and, and the last group closes the expression.
                if( i == this.TaskFrames.Count - 1 )
                {
                    builder.Append(")");
                }
                else
                {
                    builder.Append(") and (");
                }
            }

            this.ResultString = builder.ToString();
        }

        /// <summary>
        /// 取得分割的Id
        /// </summary>
        /// <param name="instr"></param>
        /// <returns></returns>
        string GetSplitId( string instr )
        {
            string str = instr;

            string[] items;
            char[] splitchar;
            // Example: "[R]Red" splits into "", "R" and "Red", and the trimmed middle part "R" is
            // returned.
            items = str.Split(splitchar = new char[] { '[', ']' });
            if( items.Length > 0 )
                return items[1].Trim();
            else
                return string.Empty;
        }
    }
}
