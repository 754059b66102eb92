/*
 * Event arguments carrying one text value. It defaults to an empty string when the parameterless
 * constructor is used.
 */
using System;

namespace EldaLor.BaseModule
{
    public class MessageEventArgs : EventArgs
    {
        private string _text = string.Empty;

        public MessageEventArgs()
        {
        }

        /// <summary>
        /// A null inputText is stored as null.
        /// </summary>
        public MessageEventArgs(string inputText)
        {
            _text = inputText;
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }
    }
}
