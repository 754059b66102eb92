/*
 * Turns a DataSet into plain text lines and prints them. GetPrintLines builds the title, a blank
 * line, then for each table a header of column captions, one line per non-deleted row and a
 * closing blank line. MakeDocument wraps these lines in a PrintDocument whose PrintPage handler
 * draws as many as fit within the margins, keeping its place in a captured counter across pages.
 * DirectPrint sends the document to the default printer without a progress dialog, and ShowPreview
 * opens it in a modal preview; both dispose the document afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using EldaLor.ServerDataModels;

namespace EldaLor.PrinterTool
{
    /// <summary>
    /// 单据打印：标题取菜单节点名称，数据集每张表先列标题、后逐行列出；直接打印到默认打印机或打印预览
    /// </summary>
    public static class PrtManager
    {
        /// <summary>
        /// 每页的文字行(打印、预览时生成)
        /// </summary>
        private static List<string> GetPrintLines(DataSet ds, SysTreeItemData item)
        {
            List<string> lines = new List<string>();
            // The title falls back to "单据" when item is null or its DirName is empty. It also
            // becomes the DocumentName, so lines always has at least two entries.
            lines.Add(null == item || string.IsNullOrEmpty(item.DirName) ? "单据" : item.DirName);
            lines.Add("");
            foreach (DataTable table in ds.Tables)
            {
                List<string> cells = new List<string>();
                // Caption returns ColumnName when no caption was set.
                foreach (DataColumn col in table.Columns) cells.Add(col.Caption);
                lines.Add(string.Join("  ", cells.ToArray()));
                foreach (DataRow row in table.Rows)
                {
                    // Reading values from a deleted row throws, so such rows are skipped.
                    if (row.RowState == DataRowState.Deleted) continue;
                    cells.Clear();
                    // Convert.ToString turns DBNull into an empty string.
                    foreach (DataColumn col in table.Columns) cells.Add(Convert.ToString(row[col]));
                    lines.Add(string.Join("  ", cells.ToArray()));
                }
                lines.Add("");
            }
            return lines;
        }

        public static void DirectPrint(DataSet ds, SysTreeItemData item)
        {
            using (PrintDocument doc = MakeDocument(ds, item))
            {
                if (!doc.PrinterSettings.IsValid)
                {
                    MessageBox.Show("找不到打印机：" + doc.PrinterSettings.PrinterName, "系统提示");
                    return;
                }
                // Replaces the default controller, which shows a print-progress dialog.
                doc.PrintController = new StandardPrintController();
                doc.Print();
            }
        }

        public static void ShowPreview(DataSet ds, SysTreeItemData item)
        {
            using (PrintDocument doc = MakeDocument(ds, item))
            using (PrintPreviewDialog dlg = new PrintPreviewDialog())
            {
                dlg.Document = doc;
                dlg.Text = "打印预览";
                dlg.ShowDialog();
            }
        }

        private static PrintDocument MakeDocument(DataSet ds, SysTreeItemData item)
        {
            List<string> lines = GetPrintLines(ds, item);
            PrintDocument doc = new PrintDocument();
            doc.DocumentName = lines[0];
            int next = 0;
            // Resetting here lets the same document print again, for example from the preview's
            // print button after preview has consumed every line; without it the second run would
            // start at the end.
            doc.BeginPrint += (s, e) => next = 0;
            doc.PrintPage += (s, e) =>
            {
                using (Font font = new Font("宋体", 10F))
                {
                    float y = e.MarginBounds.Top;
                    float h = font.GetHeight(e.Graphics);
                    // A line is drawn only if it fits completely. With MarginBounds running from
                    // 100 to 1000 and h = 15, lines start at y = 100, 115, … 985, giving 60 lines
                    // per page.
                    while (next < lines.Count && y + h <= e.MarginBounds.Bottom)
                    {
                        e.Graphics.DrawString(lines[next], font, Brushes.Black, e.MarginBounds.Left, y);
                        y += h;
                        next++;
                    }
                }
                e.HasMorePages = next < lines.Count;
            };
            return doc;
        }
    }
}
