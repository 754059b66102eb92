/*
 * Message event arguments carrying a style string, null unless set; the two-argument constructor
 * passes the input text to the base.
 */
using System;

namespace EldaLor.BaseModule
{
    public class StyleGettedEventArgs : MessageEventArgs
    {
        String _style = null;

        public StyleGettedEventArgs() 
        {
        }

        public StyleGettedEventArgs(string inputText, string style)
            : base(inputText)
        {
            _style = style;
        }

        public String Style
        {
            get { return _style; }
            set { _style = value; }
        }

    }
}
