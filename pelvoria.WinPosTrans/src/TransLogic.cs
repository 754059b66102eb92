/*
 * Moves point-of-sale data between the local store database and the server's web services.
 * UploadData reads local sales bills whose trans state is 0. It copies each bill, with its detail,
 * payment, voucher and per-user rows, into five server datasets under a server-issued id, looks on
 * the server for an earlier copy, then saves and sets the local state to 1. It then pushes pending
 * attendance rows and may update the server's last-upload date. MyDownData refreshes local
 * reference tables through DownAccess between row-version steps. Both methods store their counts
 * in the fields behind the overridden properties and copy them to TransSingle.
 */
using System;
using System.Data;
using pos.ClientConfig;
using pos.ClientDataAccess;
using pelvoria.PelvoriaTransfer.TTDbHelperWS;
using pelvoria.WinPosTrans.TBusRetailWS;
using pos.ClientLogic;
using pos.ClientDataModel;
using pos.ServerDataModel;
using pos.ClientTransfer;
using pelvoria.WinPosTrans.TSysTransWS;
using pelvoria.WinPosTrans.TSysParmWS;

namespace pelvoria.WinPosTrans
{
    /// <summary>
    /// Summary description for TransLogic.
    /// </summary>
    public class TransLogic : TransLogicBase  
    {
        /// <summary>
        /// Retail upload client; the constructor sets its URL and zip policy before UploadData uses
        /// it.
        /// </summary>
        TBusRetailPWSWse myupws = new TBusRetailPWSWse();
        td_saledBL mymain = new td_saledBL();
        td_saled_dtBL mydt = new td_saled_dtBL();
        td_saled_dt1BL mydt1 = new td_saled_dt1BL();
        TBusVouchersUseBL bll = new TBusVouchersUseBL();
        TBusRetailDtUserBL myuser = new TBusRetailDtUserBL();
        /// <summary>
        /// Parameter client used by UploadData to read P003; MyDownData builds its own client.
        /// </summary>
        TSysParmPWSWse objparm = new TSysParmPWSWse();


        public TransLogic()
        {
            // Each URL is ServerURL with the page path appended as is, so ServerURL has to supply
            // the trailing separator; a ServerURL ending in '/' gives '.../TBusRetailPWS.asmx'.
            myupws.Url = XmlAppConfig.ServerURL + "TBusRetailPWS.asmx";
            //about zip
            myupws.SetPolicy(new pos.ClientTransfer.ZipPolicyClient());

            objparm.Url = XmlAppConfig.ServerURL + "OnLineSOS/TSysParmPWS.asmx";
            objparm.SetPolicy(new pos.ClientTransfer.ZipPolicyClient());
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s; null gives an empty string.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        #region 上传数据
        /// <summary>
        /// Uploads bills one at a time, so a failure on one bill leaves it at state 0 for a later
        /// run while the others go on.
        /// </summary>
        public override void UploadData()
        {
            // totalCount counts every non-deleted local bill, including ones later skipped, while
            // uploadedCount counts only successful saves; they become the reported totals.
            int totalCount = 0;
            int uploadedCount = 0;

            //初始化本店信息
            XmlAppConfig.LoadStoreId();
            string storeId = XmlAppConfig.StoreId;

            //取得未上传的销售数据
            DataSet ds = mymain.GetDataByTransState(0);
            // Returning here also skips the attendance and last-date steps, and the counters keep
            // their previous values.
            if (ds == null || ds.Tables["td_saled"] == null)
            {
                return ;
            }

            foreach (DataRow dr in ds.Tables["td_saled"].Rows)
            {
                // 如果为删除记录状态，就丢弃它
                if (dr.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                totalCount++;

                // ref_no, post_date and the three time parts identify the bill in the server-side
                // duplicate lookup below.
                string refno = dr["ref_no"].ToString();
                string billdate = dr["post_date"].ToString().Trim();
                string hour = dr["MyHour"].ToString();
                string minute = dr["MyMinute"].ToString();
                string second = dr["MySecond"].ToString();

                // A bill with an empty ref_no is counted in the total but never sent.
                if (refno.Length > 0)
                {
                    //td_saled
                    DataSet mainds = mymain.GetDataByRefNo(refno);
                    //td_saled_dt
                    DataSet dtds = mydt.GetRetailData(refno);
                    //td_saled_dt1
                    DataSet dt1 = mydt1.GetAllByRefno(refno);
                    //tbusvouchersuse
                    DataSet voucherUse = bll.GetDataByMasterID(refno);
                    //TBusRetailDtUser
                    DataSet retailDtuser = myuser.GetDataByMasterID(refno);

                    // If any of the five related reads is null, the bill stays at state 0 and is
                    // tried again on a later run.
                    if (mainds == null || dtds == null || dt1 == null || voucherUse == null || null == retailDtuser)
                    {
                        continue;
                    }
                    //SaveDataAllNew到服务器
                    TBusRetailData data1 = new TBusRetailData();
                    TBusRetailData data2 = new TBusRetailData();
                    TBusRetailData data3 = new TBusRetailData();
                    TBusRetailData data4 = new TBusRetailData();
                    TBusRetailData data5 = new TBusRetailData();


                    //取得新单号
                    string newrefno = string.Empty; ;
                    // Any exception here resets both counters to 0 and ends the bill loop, but the
                    // attendance and last-date steps below still run. The id is requested before
                    // the duplicate lookup, so a bill already on the server still makes this call.
                    try
                    {
                        newrefno = myupws.GetRetialNewId(storeId);
                    }
                    catch
                    {
                        totalCount = 0;
                        uploadedCount = 0;
                        break;
                    }

                    //主表
                    string myvipno = string.Empty;
                    foreach (DataRow dr1 in mainds.Tables["td_saled"].Rows)
                    {
                        // 如果为删除记录状态，就丢弃它
                        if (dr.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }


                        // Every server row is keyed by newrefno, while the local ref_no goes into
                        // RefNo so a later run can find this copy by the duplicate lookup.
                        DataRow drnew1 = data1.Tables["TBusRetail"].NewRow();
                        drnew1["MasterId"] = newrefno;
                        // post_date is parsed and reformatted, so a value DateTime.Parse cannot
                        // read throws out of UploadData.
                        drnew1["BillDate"] = MyFormat.GetDateTimeShortString(DateTime.Parse(dr1["post_date"].ToString()));
                        drnew1["Store"] = storeId;
                        drnew1["VipNo"] = dr1["vipno"];
                        drnew1["CardNO"] = dr1["ref_box"];
                        // The member number is kept for the CustName column of the voucher rows;
                        // with several main rows, the last one wins.
                        myvipno = dr1["vipno"].ToString();
                        drnew1["PayWay"] = dr1["payway"];
                        drnew1["PayAmount"] = dr1["payamount"];
                        drnew1["TicketAmount"] = dr1["ticketamount"];
                        drnew1["TPayAmount"] = dr1["t_amount"];
                        // HangUp and DisModified are always sent as 0 and TransState as 1,
                        // whatever the local values are.
                        drnew1["HangUp"] = 0;
                        drnew1["Opr"] = dr1["opr"];
                        drnew1["OpDate"] = dr1["op_date"];
                        drnew1["Remark"] = dr1["remark"];
                        drnew1["TransState"] = 1;
                        drnew1["RefNo"] = dr1["ref_no"];
                        drnew1["TicketFAmount"] = dr1["ticketfamount"];
                        drnew1["DisModified"] = 0;
                        drnew1["flag"] = dr1["flag"]; // 柜组已结算标记（默认0）
                        drnew1["MyHour"] = dr1["MyHour"];
                        drnew1["MyMinute"] = dr1["MyMinute"];
                        drnew1["MySecond"] = dr1["MySecond"];
                        drnew1["Manager"] = dr1["Manager"];
                        drnew1["Ext1"] = dr1["Ext1"];
                        drnew1["Ext2"] = dr1["Ext2"];
                        drnew1["Ext3"] = dr1["Ext3"];
                        drnew1["Ext4"] = dr1["Ext4"];
                        drnew1["Ext5"] = dr1["Ext5"];
                        data1.Tables["TBusRetail"].Rows.Add(drnew1);
                    }

                    //明细表
                    foreach (DataRow dr2 in dtds.Tables["td_saled_dt"].Rows)
                    {
                        // 如果为删除记录状态，就丢弃它
                        if (dr.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }

                        // Fob and DPrice are sent as 0. Local price, amount, fprice, discount and
                        // line become Price, FAmount, RetailPrice, RetailDiscount and SkuLine. The
                        // discount columns are copied by the same names.
                        DataRow drnew2 = data2.Tables["TBusRetailDt"].NewRow();
                        drnew2["MasterId"] = newrefno;
                        drnew2["Sku"] = dr2["sku"];
                        drnew2["Qty"] = dr2["qty"];
                        drnew2["Fob"] = 0;
                        drnew2["DPrice"] = 0;
                        drnew2["Price"] = dr2["price"];
                        drnew2["FAmount"] = dr2["amount"];
                        drnew2["Sales"] = dr2["sales"];
                        drnew2["RetailPrice"] = dr2["fprice"];
                        drnew2["RetailDiscount"] = dr2["discount"];
                        drnew2["SkuLine"] = dr2["line"];
                        drnew2["SkuStatus"] = dr2["skustatus"];
                        drnew2["NorDis"] = dr2["NorDis"];
                        drnew2["NorDisValue"] = dr2["NorDisValue"];
                        drnew2["SingleDis"] = dr2["SingleDis"];
                        drnew2["SingleDisId"] = dr2["SingleDisId"];
                        drnew2["SingleDisType"] = dr2["SingleDisType"];
                        drnew2["SingleDisContent"] = dr2["SingleDisContent"];
                        drnew2["SingleDisResultValue"] = dr2["SingleDisResultValue"];

                        drnew2["VipDis"] = dr2["VipDis"];
                        drnew2["VipDisVipNo"] = dr2["VipDisVipNo"];
                        drnew2["VipDisValue"] = dr2["VipDisValue"];
                        drnew2["VipDisResultValue"] = dr2["VipDisResultValue"];

                        drnew2["MultiDis"] = dr2["MultiDis"];
                        drnew2["MultiDisId"] = dr2["MultiDisId"];
                        drnew2["MultiDisType"] = dr2["MultiDisType"];
                        drnew2["MultiDisContent"] = dr2["MultiDisContent"];
                        drnew2["MultiDisResultValue"] = dr2["MultiDisResultValue"];

                        drnew2["TotalDis"] = dr2["TotalDis"];
                        drnew2["TotalDisId"] = dr2["TotalDisId"];
                        drnew2["TotalDisType"] = dr2["TotalDisType"];
                        drnew2["TotalDisContent"] = dr2["TotalDisContent"];
                        drnew2["TotalDisResultValue"] = dr2["TotalDisResultValue"];

                        drnew2["TicketDisc"] = dr2["TicketDisc"];
                        drnew2["Ext1"] = dr2["Ext1"];
                        drnew2["Ext2"] = dr2["Ext2"];
                        drnew2["Ext3"] = dr2["Ext3"];
                        drnew2["Ext4"] = dr2["Ext4"];
                        drnew2["Ext5"] = dr2["Ext5"];
                        data2.Tables["TBusRetailDt"].Rows.Add(drnew2);
                    }

                    //支付表
                    foreach (DataRow dr3 in dt1.Tables["td_saled_dt1"].Rows)
                    {
                        // 如果为删除记录状态，就丢弃它
                        if (dr.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }

                        // Local paynum becomes PayAmount on the server.
                        DataRow drnew3 = data3.Tables["TBusRetailDtPw"].NewRow();
                        drnew3["MasterId"] = newrefno;
                        drnew3["Line"] = dr3["line"];
                        drnew3["PayWay"] = dr3["payway"];
                        drnew3["PayAmount"] = dr3["paynum"];
                        drnew3["PrePayId"] = dr3["PrePayId"];
                        data3.Tables["TBusRetailDtPw"].Rows.Add(drnew3);
                    }

                    //TbusVoucherUse
                    foreach (DataRow dr4 in voucherUse.Tables["TBusVouchersUse"].Rows)
                    {
                        // 如果为删除记录状态，就丢弃它
                        if (dr.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }

                        // SendDate and CheckDate take the client's current time, and Checked is
                        // always 1.
                        DataRow drnew4 = data4.Tables["TBusVouchersUse"].NewRow();
                        drnew4["MasterId"] = newrefno;
                        drnew4["VouchNo"] = dr4["VouchNo"];
                        drnew4["BatchID"] = dr4["BatchID"];
                        drnew4["VouchName"] = dr4["VouchName"];
                        drnew4["ParValue"] = dr4["ParValue"];
                        drnew4["useType"] = dr4["useType"];
                        drnew4["UsedAmt"] = dr4["UsedAmt"];
                        drnew4["Creator"] = dr4["Creator"];
                        drnew4["CustName"] = myvipno;
                        drnew4["SendDate"] = DateTime.Now;
                        // A useType of "1" gets a fixed send-result text; any other useType gets
                        // an empty string.
                        drnew4["SendResult"] = dr4["useType"].ToString() == "1" ? "POS促销送券" : "";
                        drnew4["Checked"] = 1;
                        drnew4["CheckDate"] = DateTime.Now;
                        drnew4["PosDisId"] = dr4["PosDisId"];

                        data4.Tables["TBusVouchersUse"].Rows.Add(drnew4);
                    }

                    //TBusRetailDtUser
                    foreach (DataRow dr5 in retailDtuser.Tables["TBusRetailDtUser"].Rows)
                    {
                        // 如果为删除记录状态，就丢弃它
                        if (dr.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }

                        DataRow drnew5 = data5.Tables["TBusRetailDtUser"].NewRow();
                        drnew5["MasterId"] = newrefno;
                        drnew5["UserID"] = dr5["UserID"];
                        drnew5["Ex1"] = dr5["Ex1"];
                        drnew5["Ex2"] = dr5["Ex2"];
                        drnew5["Ex3"] = dr5["Ex3"];
                        drnew5["Ex4"] = dr5["Ex4"];
                        drnew5["Ex5"] = dr5["Ex5"];
                        drnew5["Amt1"] = dr5["Amt1"];
                        drnew5["Amt2"] = dr5["Amt2"];
                        drnew5["Amt3"] = dr5["Amt3"];
                        drnew5["Amt4"] = dr5["Amt4"];
                        drnew5["Amt5"] = dr5["Amt5"];

                        data5.Tables["TBusRetailDtUser"].Rows.Add(drnew5);
                    }
                    // 为了防止重复提交（服务器数据库已经入库，但客户端没有更新数据库状态）的情况
                    // 客户端根据RefNo,BillDate,MyHour,MyMinute,MySecond先在服务器端进行查找.
                    // 主要涉及到两个标志字段Abandtimes（作废标志）和Charged（交易状态）.
                    string s = "select * from tbusretail "
                        + " where refno = '" + EscapeSql(refno) + "' "
                        + " and billdate='" + EscapeSql(billdate) + "' "
                        + " and myhour = '" + EscapeSql(hour) + "' "
                        + " and myminute = '" + EscapeSql(minute) + "' "
                        + " and mysecond = '" + EscapeSql(second) + "'";

                    // A null result or missing table sends control to the else branch, which skips
                    // the bill. An empty table means no earlier copy, so the save below goes
                    // ahead.
                    DataSet sds = myupws.GetRetailDataBySql(s, false);

                    if (null != sds && null != sds.Tables["TBusRetail"]) // sds
                    {
                        if (sds.Tables["TBusRetail"].Rows.Count != 0) // sds Count
                        {
                            DataRow sdsRow = sds.Tables["TBusRetail"].Rows[0];

                            // Abolished is read into abandtimes; both values are parsed as
                            // integers.
                            int abandtimes = int.Parse(sdsRow["Abolished"].ToString());
                            int charged = int.Parse(sdsRow["Charged"].ToString());

                            // The bill is already saved and charged, so only the local flag is
                            // set. It is not counted in uploadedCount.
                            if (0 == abandtimes && 1 == charged)
                            {
                                mymain.UpdateTransState(1, refno);
                                continue;
                            }

                            // The bill is saved but not charged, so the server runs its
                            // post-transfer step on the existing MasterId. The local flag is set
                            // only when that returns true; exceptions are swallowed and the bill
                            // stays at 0. Any other pair, e.g. Abolished 1, falls through and the
                            // bill is saved again under newrefno.
                            if (0 == abandtimes && 0 == charged)
                            {
                                try
                                {
                                    if (true == myupws.InvokeAfterTransfer(sdsRow["MasterId"].ToString()))
                                    {
                                        mymain.UpdateTransState(1, refno);
                                    }
                                }
                                catch
                                {
                                }

                                continue;
                            }
                        } // sds Count
                    } // sds
                    else
                    {
                        // The lookup gave no usable table, so the bill is not saved now and keeps
                        // state 0.
                        continue;
                    }

                    //插入数据到服务器
                    bool flag = false;
                    try
                    {
                        // All five datasets go in one call. An exception skips the bill without
                        // changing its local state.
                        flag = myupws.SaveDataAllNew2(data1, data2, data3, data4, data5);
                    }
                    catch
                    {
                        flag = false;
                        continue;
                    }

                    if (flag)
                    {
                        // Only a true result from SaveDataAllNew2 counts as uploaded and sets the
                        // local state to 1.
                        uploadedCount++;
                    }
                    // end SaveDataAllNew2 is true

                    if (flag)
                    {
                        //更新本地状态
                        mymain.UpdateTransState(1, refno);
                    }
            
                }
            }

            // The counters are stored even after an early break; after a failed id request both
            // are 0.
            _uptotal = totalCount;
            _upsuccess = uploadedCount;

            // They are copied to TransSingle as well as kept in the fields behind the properties.
            TransSingle.UpLoadTotal = _uptotal;
            TransSingle.UpLoadSuccess = _upsuccess;


            //上传柜组考勤信息
            TTDbHelperPWSWse wstp = new TTDbHelperPWSWse();
            // Pending attendance rows are those for this store with TranStatus 0.
            DataTable dtUserSchedule = OleDbHelp.ExecuteDataSet(string.Format("SELECT * FROM UserScheduleInfo WHERE StoreID = '{0}' AND TranStatus = 0", EscapeSql(storeId))).Tables[0];

            foreach (DataRow row in dtUserSchedule.Rows)
            {
                bool b = false;

                try
                {
                    // Placeholders {0} to {4} are quoted and escaped, while classid ({5}) is
                    // inserted unquoted, as a number. An exception skips the row and leaves it
                    // pending.
                    b = wstp.ExecuteNonQueryInt(string.Format(@"
                    UPDATE TPersnWorkSchedule
                    SET BeginTime = '{3}',EndTime = '{4}' 
                    WHERE StoreID = '{0}' AND UserID = '{1}' AND date = '{2}' and classid = {5} ",
                    EscapeSql(storeId), EscapeSql(row["userid"]), EscapeSql(row["infodate"]), EscapeSql(row["begintime"]), EscapeSql(row["endtime"]), row["classid"]));
                }
                catch
                {
                    b = false;
                    continue;
                }

                if (b)
                {
                    // A row is marked sent only when the server update returned true and both
                    // times are present. A row with a start but no end time stays at 0 and is
                    // pushed again next run.
                    if (null != row["begintime"] && DBNull.Value != row["begintime"] &&
                        null != row["endtime"] && DBNull.Value != row["endtime"])
                    {
                        // The #...# delimiters form an Access-style date literal for the OleDb
                        // database.
                        OleDbHelp.ExecuteNonQuery(CommandType.Text, string.Format(@"
                    UPDATE UserScheduleInfo
                    SET TranStatus = 1
                    WHERE StoreID = '{0}' AND UserID = '{1}' AND InfoDate = #{2}# and classid = {3}",
                    EscapeSql(storeId), EscapeSql(row["userid"]), row["infodate"], row["classid"]));
                    }
                }
            }

            //手工来改变最后同步日期
            string flag_post = objparm.GetDataStringById("P003");
            // Any P003 value other than NO, after trimming and ignoring case, updates the server's
            // last-upload date for this store. A failure of that call is ignored.
            bool b_pst = false;
            if (flag_post.Trim().ToUpper() != "NO") b_pst = true;
            if (b_pst)
            {
                TSysTransPWS objTrans = new TSysTransPWS();
                objTrans.Url = XmlAppConfig.ServerURL + "TSysTransPWS.asmx";
                try
                {
                    objTrans.UpdateLastUpDate(XmlAppConfig.StoreId);
                }
                catch
                {
                }
            }

        }
        #endregion

        #region 属性
        /// <summary>
        /// The counters start at 0 and change only at the end of UploadData and MyDownData. Reads
        /// before a run, or after UploadData returned early, see 0 or earlier values.
        /// </summary>
        private int _uptotal = 0;
        public override int UpLoadTotal
        {
            get { return _uptotal; }
        }
        private int _upsuccess = 0;
        public override int UpLoadSuccess
        {
            get { return _upsuccess; }
        }
        private int _downtotal = 0;
        public override int DownTotal
        {
            get { return _downtotal; }
        }
        private int _downsuccess = 0;
        public override int DownSuccess
        {
            get { return _downsuccess; }
        }
        #endregion

        #region 下载数据
        public override void MyDownData()
        {
            // totalCount is fixed at 12, one per download step below. Each step adds at most one
            // to downSuccCount, and the style-price step counts once whichever branch runs.
            int totalCount = 12;
            int downSuccCount = 0;

            //先初始化
            DownAccess mydown = new DownAccess(XmlAppConfig.StoreId, true);
            // UpdateRowVersBeforeDown runs before any table download and
            // UpdateRowVersAfterDown(true) after all of them, so new download steps belong between
            // the two. This first result in b is overwritten by the first download.
            bool b = mydown.MyDownObj.UpdateRowVersBeforeDown();

            // Built with the same URL and zip policy as objparm.
            TSysParmPWSWse parmService = new TSysParmPWSWse();
            parmService.Url = XmlAppConfig.ServerURL + "OnLineSOS/TSysParmPWS.asmx";
            parmService.SetPolicy(new pos.ClientTransfer.ZipPolicyClient());
            try
            {
                // Parameter 1801 turns PandStoreCharge on only for YES in any letter case, with no
                // trimming, so " YES" turns it off. The config is reloaded only when the flag
                // actually changes. An exception leaves the setting as it was.
                string pandStoreChargeValue = parmService.GetDataStringById("1801");
                if (pandStoreChargeValue.ToUpper() == "YES")
                {
                    if (!XmlPosConfig.PandStoreCharge)
                    {
                        XmlPosConfig.PandStoreCharge = true;
                        XmlPosConfig.LoadPandStoreCharge();
                    }
                }
                else
                {
                    if (XmlPosConfig.PandStoreCharge)
                    {
                        XmlPosConfig.PandStoreCharge = false;
                        XmlPosConfig.LoadPandStoreCharge();
                    }
                }
            }
            catch
            {
            }
            //显示、不显示零售价

            try
            {
                // Parameter 1104 has the opposite default: anything but NO after trimming turns
                // IsUnitedPrice on, so an empty value gives true. It is reloaded only on change,
                // and failures are ignored.
                string s = parmService.GetDataStringById("1104");
                if (s.ToUpper().Trim() != "NO")//YES
                {
                    if (!XmlPosConfig.IsUnitedPrice)
                    {
                        XmlPosConfig.IsUnitedPrice = true;
                        XmlPosConfig.LoadUnitedPrice();
                    }
                }
                else
                {
                    if (XmlPosConfig.IsUnitedPrice)
                    {
                        XmlPosConfig.IsUnitedPrice = false;
                        XmlPosConfig.LoadUnitedPrice();
                    }

                }
            }
            catch { }


            b = mydown.MyDownObj.GetTDefVipDis();
            if (b)
            {
                downSuccCount++;
            }
            b = mydown.MyDownObj.GetTDefVipType();
            if (b)
            {
                downSuccCount++;
            }
            b = mydown.MyDownObj.GetTSysUser();
            if (b)
            {
                downSuccCount++;
            }
            b = mydown.MyDownObj.GetTDefEmp();
            if (b)
            {
                downSuccCount++;
            }
            b = mydown.MyDownObj.GetTDefPayWay();
            if (b)
            {
                downSuccCount++;
            }

            //下载调整促销
            b = mydown.MyDownObj.GetTDefPosDisNew();
            if (b)
            {
                downSuccCount++;
            }


            b = mydown.MyDownObj.GetTDefStore();
            if (b)
            {
                downSuccCount++;
            }
            b = mydown.MyDownObj.GetTDefSku();
            if (b)
            {
                downSuccCount++;
            }
            b = mydown.MyDownObj.GetTDefStyle();
            if (b)
            {
                downSuccCount++;
            }
            // With united price, the local style prices are rebuilt from tc_style instead of being
            // downloaded.
            if (IsUnitedPrice())
            {
                if (MCopyStylePriceData()) downSuccCount++;
            }
            else
            {
                b = mydown.MyDownObj.GetTAccStylePrice();
                if (b) downSuccCount++;
            }

            b = mydown.MyDownObj.GetTDefVip();
            if (b)
            {
                downSuccCount++;
            }
            b = mydown.MyDownObj.GetTDefVouchers();
            if (b)
            {
                downSuccCount++;
            }
            mydown.MyDownObj.UpdateRowVersAfterDown(true);

            // A downsuccess of 12 means every step returned true.
            _downtotal = totalCount;
            _downsuccess = downSuccCount;

            TransSingle.DownTotal = _downtotal;
            TransSingle.DownSuccess = _downsuccess;
        }
        /// <summary>
        /// Builds one price row for this store per non-deleted style, with fprice, fob and pot all
        /// set to the style's price; a style priced 99 gets 99 in all three. It returns false,
        /// leaving existing prices in place, when tc_style cannot be read.
        /// </summary>
        private bool MCopyStylePriceData()
        {
            tc_styleBL mydata = new tc_styleBL();
            DataSet ds = mydata.GetDataAll();
            if (ds == null || ds.Tables["tc_style"] == null) return false;

            tc_stylepriceData mypricedata = new tc_stylepriceData();
            foreach (DataRow dr in ds.Tables["tc_style"].Rows)
            {
                // 如果为删除记录状态，就丢弃它
                if (dr.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                DataRow newrow = mypricedata.Tables["tc_styleprice"].NewRow();
                newrow["style"] = dr["style"];
                newrow["store"] = XmlAppConfig.StoreId;
                newrow["fprice"] = dr["price"];
                newrow["fob"] = dr["price"];
                newrow["pot"] = dr["price"];
                newrow["convip"] = 0;
                newrow["abolished"] = 0;
                mypricedata.Tables["tc_styleprice"].Rows.Add(newrow);

            }

            // Existing prices are deleted only after the new set is built. The method returns the
            // insert's result.
            tc_stylepriceBL pricebl = new tc_stylepriceBL();
            pricebl.DeleteAll();
            return pricebl.InsertDataByDataSet(mypricedata);
        }

        private bool IsUnitedPrice()
        {
            return XmlPosConfig.IsUnitedPrice;
        }

        #endregion

    }
}
