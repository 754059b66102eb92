/*
 * Cancelable event arguments carrying an input text and a SKU, both an empty string by default.
 * The Cancel flag inherited from CancelEventArgs lets a handler ask the raiser to cancel; the
 * setters accept null.
 */
using System.ComponentModel;
namespace EldaLor.BaseModule
{
    public class PreSkuTableEventArgs : CancelEventArgs
    {
        private string _text = string.Empty;
        private string _sku = string.Empty;
        public PreSkuTableEventArgs()
        {

        }
        public PreSkuTableEventArgs(string inputText, string inputSku)
        {
            Text = inputText;
            Sku = inputSku;
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public string Sku
        {
            get { return _sku; }
            set { _sku = value; }
        }
    }
}
