/*
 * Flags enum; Emp and Store can combine, giving 3 for both.
 */
using System;

namespace EldaLor.BaseModule
{
    [Flags]
    public enum BlinkMessageReceiverType
    {
        Emp = 1,
        Store = 2
    }
}
