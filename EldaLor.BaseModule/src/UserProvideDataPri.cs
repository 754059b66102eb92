/*
 * Flags for provider data rights; only ViewProvide is defined besides None.
 */
using System;

namespace EldaLor.BaseModule
{
    [Flags]
    public enum UserProvideDataPri
    {
        None = 0,
        ViewProvide = 1
    }
}
