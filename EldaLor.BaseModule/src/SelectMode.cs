/*
 * Single or multiple selection; zero is undefined, so set it explicitly.
 */
using System;

namespace EldaLor.BaseModule
{
    public enum SelectMode
    {
        Single = 1,
        Multi = 2
    }
}
