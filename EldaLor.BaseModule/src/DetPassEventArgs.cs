/*
 * Event arguments that read and write the Handled flag of the ImportBillForm they wrap, so a
 * handler's choice goes straight back to the form.
 */
using System;

namespace EldaLor.BaseModule
{
    public class DetPassEventArgs : EventArgs
    {
        private ImportBillForm _billImport = null;

        /// <summary>
        /// Leaves the form null, so reading or setting Handled then throws NullReferenceException.
        /// </summary>
        public DetPassEventArgs()
        {
        }

        public DetPassEventArgs(ImportBillForm billImport)
        {
            _billImport = billImport;
        }

        //校验后做处理
        public bool Handled
        {
            get
            {
                return _billImport.Handled;
            }
            set
            {
                _billImport.Handled = value;
            }
        }
    }
}
