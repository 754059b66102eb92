/*
 * Message event arguments that add a ReturnSkuInputTable. The two-argument constructor passes the
 * text to the base, while the parameterless one leaves the table null.
 */
using EldaLor.ServerDataModels;

namespace EldaLor.BaseModule
{
    public class SkuTableEventArgs : MessageEventArgs
    {
        ReturnSkuInputTable _table = null;

        public SkuTableEventArgs() 
        {
        }

        public SkuTableEventArgs(string inputText, ReturnSkuInputTable inputTable)
            : base(inputText)
        {
            _table = inputTable;
        }

        public ReturnSkuInputTable SkuTable
        {
            get { return _table; }
            set { _table = value; }
        }

    }
}
