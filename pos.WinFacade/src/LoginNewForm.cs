/*
 * After a successful login, sets the store, buyer, user and client type from this PC's registered
 * configuration, then mirrors them into CommonGlobal.
 */
using System;
using System.Data;
using EldaLor.CommonConfig;
using EldaLor.DatabaseLibrary;
using EldaLor.ServerDataModels;
using EldaLor.UtilityLibrary;
using pos.ClientConfig;
using pos.Win32UICommon;

namespace pos.WinFacade
{
    /// <summary>
    /// POS登录：登录成功后设置本机注册的门店、客户类型和操作员
    /// </summary>
    public class LoginNewForm : LoginFormBase
    {
        public LoginNewForm()
        {
            this.TitleText = "POS管理系统登录";
        }

        protected override void OnLogin()
        {
            // 前台的门店为本机注册的门店
            MyStoreData store = new MyStoreData();
            // Looks the store up by the StoreId in local configuration; the table stays empty if
            // no row matches.
            DirectDbHelper.FillData("select * from TDefStore where Store = @p0", CommandType.Text, store.TDefStore, XmlAppConfig.StoreId);
            GlobalVars.StoreId = XmlAppConfig.StoreId;
            // With no store row, StoreName becomes empty and BuyerId keeps CommonGlobal.BuyerId.
            GlobalVars.StoreName = store.TDefStore.Count > 0 ? store.TDefStore[0].StoreName : "";
            GlobalVars.BuyerId = store.TDefStore.Count > 0 ? store.TDefStore[0].BuyerId : CommonGlobal.BuyerId;
            GlobalVars.UserId = CommonGlobal.UserId;
            // An empty ClientType gives the enum's default value, and a name matching no
            // ClientType member makes Enum.Parse throw.
            GlobalVars.CurrentClient = XmlAppConfig.ClientType.Length > 0
                ? (ClientType)Enum.Parse(typeof(ClientType), XmlAppConfig.ClientType) : default(ClientType);
            GlobalVars.RetailPrintName = XmlPosConfig.RetailPrintName;
            // Runs after GlobalVars is filled, so both hold the same values.
            CommonGlobal.StoreId = GlobalVars.StoreId;
            CommonGlobal.StoreName = GlobalVars.StoreName;
            CommonGlobal.BuyerId = GlobalVars.BuyerId;
            CommonGlobal.ClientName = GlobalVars.CurrentClient.ToString();
        }
    }
}
