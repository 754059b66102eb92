/*
 * Holds two static bill settings: a default bill-day value of -30, read statically, and a Cangwei
 * flag fixed at false, read through an instance property.
 */
using EldaLor.CommonFunction;
using System.Windows.Forms;
using EldaLor.UtilityLibrary;
using EldaLor.CommonItfs;

namespace EldaLor.BaseModule
{
    public class BillHelper
    {
        static int _defaultBillDay = -30;

        public static int DefaultBillDay
        {
            get { return BillHelper._defaultBillDay; }
        }

        static bool _useCangwei = false;

        /// <summary>
        /// This is an instance property over a static field, so it needs an object, but every
        /// instance returns the same value.
        /// </summary>
        public bool IsUseCangwei
        {
            get { return BillHelper._useCangwei; }
        }
    }
}
