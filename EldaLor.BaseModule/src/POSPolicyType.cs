/*
 * Byte-backed policy kinds; Script is 9, and values 4 to 8 are unassigned.
 */
using System;

namespace EldaLor.BaseModule
{
    public enum POSPolicyType : byte
    {
        Single = 1,
        Multiple = 2,
        Total = 3,
        Script = 9
    }
}
