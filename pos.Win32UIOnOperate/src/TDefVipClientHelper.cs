using EldaLor.UtilityLibrary;
using pos.ClientConfig;
using pos.ClientDataAccess;
using pos.ClientDataModel;
using pos.ClientEntity;
using pos.ClientLogic;
using pos.ClientTransfer;
using pos.ServerDataModel;
using pos.WinWSProxy;

namespace pos.Win32UIOnOperate
{
	/// <summary>
	/// 默认会员信息帮助程序。
	/// </summary>
	public class TDefVipClientHelper
	{
		/// <summary>
		/// The field initializers below run before this body, so these values win.
		/// </summary>
		static TDefVipClientHelper()
		{
			if (!_hasloaded)
			{
				var sysParm = new ProxyTSysParm();
				var sysparm_value = sysParm.GetDataStringById("P004");
				// A blank or non-numeric value keeps the default type. The byte cast keeps the
				// low 8 bits, so 257 becomes 1.
				int vipType;
				if (int.TryParse(sysparm_value, out vipType))
					CurVipForClient = (VipClientType)(byte)vipType;
				var showOtherVip = sysParm.GetDataStringById("P005");
				IsShowOtherStoreVIP = (showOtherVip.ToUpper().Trim() == "YES");
				var EditOtherStore = sysParm.GetDataStringById("P006");
				// Unlike showing, which needs "YES", editing stays on for any value but "NO",
				// including blank.
				IsEditOtherStoreVIP = (EditOtherStore.ToUpper().Trim() != "NO");
				_hasloaded = true;
			}
		}

		private static bool _hasloaded = false;
		public static VipClientType CurVipForClient = VipClientType.Common;
	    /// <summary>
	    /// 指明是否显示其他门店的会员，具体是指：当前门店可以查看其他门店的会员。
	    /// </summary>
	    public static bool IsShowOtherStoreVIP = false;

        /// <summary>
        /// 指明是否可以修改其他门店的会员，具体是指：当前门店可以修改其他门店的会员。
        /// </summary>
        public static bool IsEditOtherStoreVIP = false;

	}
}
