/*
 * Event arguments carrying a file import's name, result table and rejected-SKU lists, plus a
 * progress bar and label for reporting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace EldaLor.BaseModule
{
    public class FileImportedEventArgs : EventArgs
    {
        public string FileName = string.Empty;
        public List<string> notExistList;
        public List<string> wrongQtyList;
        public FileImportedDataTable table = null;
        public ProgressBar progress;
        public Label lblprogress;

        public FileImportedEventArgs()
            : base()
        {
            
        }

        /// <summary>
        /// Trims entries and skips blank ones; the final trim drops a comma left by a blank last
        /// entry, so {"A", " B", ""} gives "A,B". The list must not be null.
        /// </summary>
        public string GetStringFormList(List<string> list)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                string v = list[i].Trim();
                if (v.Length == 0)
                    continue;
                sb.Append(v);
                if ( i < list.Count-1 )
                {
                    sb.Append(",");
                }
            }
            String retstr = sb.ToString();
            if (retstr.EndsWith(","))
            {
                retstr = retstr.Substring(0, retstr.Length - 1);
            }
            return retstr;
        }


    }
}
