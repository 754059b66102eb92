/*
 * Event data carrying one arbitrary object, set at construction and read-only afterwards.
 */
using System;

namespace Blink.SocketLibrary
{
    public class CommonObjectEventArgs : EventArgs
    {
        public CommonObjectEventArgs(object value)
        {
            ObjectValue = value;
        }

        public object ObjectValue { get; private set; }
    }
}
