/*
 * Message event arguments that also carry the main bill rows involved when a detail change is
 * raised.
 */
using System.Data;

namespace EldaLor.BaseModule
{
    public class MainRowEventArgs : MessageEventArgs
    {
        private DataRow[] _row = null;

        public MainRowEventArgs()
        {
        }

        /// <summary>
        /// The text goes to MessageEventArgs. The array is stored as given and may be null.
        /// </summary>
        public MainRowEventArgs(string inputText, DataRow[] row)
            : base(inputText)
        {
            _row = row;
        }

        //明细改变事件发生时的 单据主行记录
        public DataRow[] Row
        {
            get
            {
                return _row;
            }
            set
            {
                _row = value;
            }
        }
    }
}
