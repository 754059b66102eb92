/*
 * Kinds of bill query item, numbered 0 through 11 without gaps.
 */
using System;

namespace EldaLor.BaseModule
{
    public enum BillQueryItemType
    {
        String=0,
        Date=1,
        BillStatus=2,
        Store=3,
        Buyer=4,
        Provide=5,
        Factory=6,
        VipType = 7,
        MatStore = 8,
        MatProvide = 9,
        MatProdStyle = 10,
        MatFactory = 11
    }
}
