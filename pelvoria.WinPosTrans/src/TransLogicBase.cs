/*
 * Base transfer logic whose upload and download methods only zero the matching counters in
 * TransSingle, and whose count properties return zero; TransSingle hands out instances of it or of
 * TransLogic.
 */
using System.Windows.Forms;

using pos.ClientTransfer;
using pos.ClientDataAccess;
using pos.ClientDataModel;
using pos.ClientConfig;
using pos.ClientLogic;
using System.Xml.Serialization;

namespace pelvoria.WinPosTrans
{
    public class TransLogicBase
    {
    
        public TransLogicBase()
        {
        }
        /// <summary>
        /// Overrides can call this to start counting from zero.
        /// </summary>
        public virtual void UploadData()
        {
            TransSingle.UpLoadTotal = 0;
            TransSingle.UpLoadSuccess = 0;
        }
        public virtual void MyDownData()
        {
            TransSingle.DownTotal = 0;
            TransSingle.DownSuccess = 0;
        }
        public virtual int UpLoadTotal
        {
            get { return 0; }
        }
        public virtual int UpLoadSuccess
        {
            get { return 0; }
        }
        public virtual int DownTotal
        {
            get { return 0; }
        }
        public virtual int DownSuccess
        {
            get { return 0; }
        }
    }
}
