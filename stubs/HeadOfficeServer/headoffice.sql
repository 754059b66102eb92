-- Head-office database: its schema and a small sample, in SQLite (it stands in for the head office's SQL Server).
-- Create it with: sqlite3 out/headoffice.db < stubs/HeadOfficeServer/headoffice.sql

-- Organisation: the head-office company (BuyerUp = 'WELLATIX' marks the root), a buyer (dealer) under it, two stores.
create table TDefBuyer (BuyerId varchar(20) primary key, BuyerName varchar(50), BuyerUp varchar(20), StopStatus int default 0,
  OrgType varchar(2), UseSystem int default 1);
create table TDefStore (Store varchar(20) primary key, StoreName varchar(50), BuyerId varchar(20), Closed int default 0,
  Area varchar(10), StoreType varchar(10), StoreFlag varchar(10), Province varchar(10), City varchar(10));
create table TAccStore (Store varchar(20) primary key, Balance decimal(14,2) default 0);
create table TDefArea (Area varchar(10) primary key, AreaName varchar(50));
create table TDefStoreType (StoreType varchar(10) primary key, StoreTypeName varchar(50));
create table TDefStoreFlag (StoreFlag varchar(10) primary key, FlagName varchar(50));
create table TDefProvince (Province varchar(10) primary key, ProvinceName varchar(50));
create table TDefCity (City varchar(10) primary key, CityName varchar(50), Province varchar(10));
create view VDefOrgType as
  select '01' OrgType, '总部' OrgTypeName union select '02', '分公司' union select '03', '经销商';

insert into TDefBuyer values ('HQ', '维拉服饰总部', 'WELLATIX', 0, '01', 1);
insert into TDefBuyer values ('B01', '华东经销商', 'HQ', 0, '03', 1);
insert into TDefArea values ('E', '华东');
insert into TDefStoreType values ('Z', '直营店');
insert into TDefStoreType values ('J', '加盟店');
insert into TDefStoreFlag values ('1', '门店');
insert into TDefProvince values ('SH', '上海');
insert into TDefCity values ('SH01', '上海市', 'SH');
insert into TDefStore values ('S01', '南京路店', 'HQ', 0, 'E', 'Z', '1', 'SH', 'SH01');
insert into TDefStore values ('S02', '淮海路店', 'B01', 0, 'E', 'J', '1', 'SH', 'SH01');
insert into TAccStore values ('S01', 0);
insert into TAccStore values ('S02', 0);

-- Users, employees, roles and rights. Role rights (TSysRolePri) grant menu directories; TSysRolePers is the same
-- grant under the name the menu tree queries. Data rights: P001 store, P003 supplier, P004 factory.
create table TAdmUser (UserId varchar(20) primary key, UserName varchar(50), Password varchar(50), StoreId varchar(20),
  StoreName varchar(50), BuyerId varchar(20), BuyerName varchar(50));
create table TDefEmp (EmpId varchar(20) primary key, EmpName varchar(50), Store varchar(20));
create table TSysRole (RoleId varchar(20) primary key, RoleName varchar(50));
create table TSysRoleUser (RoleId varchar(20), UserId varchar(20), primary key (RoleId, UserId));
create table TSysRolePri (RoleId varchar(20), ResId varchar(20), PriValue int default 1, primary key (RoleId, ResId));
create view TSysRolePers as select RoleId, ResId, PriValue from TSysRolePri;
create table TSysUserDataPri (UserId varchar(20), PriType varchar(10), DataId varchar(20), PriValue int default 0,
  primary key (UserId, PriType, DataId));

insert into TAdmUser values ('ADMIN', '系统管理员', '123', 'S01', '南京路店', 'HQ', '维拉服饰总部');
insert into TAdmUser values ('U01', '王店员', '111', 'S02', '淮海路店', 'B01', '华东经销商');
insert into TDefEmp values ('E01', '李营业员', 'S01');
insert into TDefEmp values ('E02', '赵营业员', 'S02');
insert into TSysRole values ('R01', '管理员');
insert into TSysRole values ('R02', '店员');
insert into TSysRoleUser values ('R01', 'ADMIN');
insert into TSysRoleUser values ('R02', 'U01');
insert into TSysUserDataPri values ('ADMIN', 'P001', 'S01', 15);
insert into TSysUserDataPri values ('ADMIN', 'P001', 'S02', 15);
insert into TSysUserDataPri values ('ADMIN', 'P003', 'P01', 1);
insert into TSysUserDataPri values ('ADMIN', 'P004', 'F01', 1);
insert into TSysUserDataPri values ('U01', 'P001', 'S01', 0);
insert into TSysUserDataPri values ('U01', 'P001', 'S02', 1);

-- Menu directories of the subsystems (SubSys 8 = POS): folders have IsNode = 0; an entry (IsNode = 1) names the
-- form it opens in FormName (type name, assembly). TSysRolePri rows grant entries to roles.
create table TSysSystemInfo (SubSys int primary key, SysName varchar(50));
create table TSysDir (DirId varchar(20) primary key, DirName varchar(50), ParentDir varchar(20), DirLevel int default 0,
  ShowOrder int default 0, ShowIco varchar(50) default '', SubSys int, IsNode int default 1, FormName varchar(200));
create table TSysFavorite (UserId varchar(20), TreeId varchar(20), primary key (UserId, TreeId));

insert into TSysSystemInfo values (1, '总部管理系统');
insert into TSysSystemInfo values (8, 'POS前台系统');
insert into TSysDir values ('A00', 'POS前台', '', 0, 0, '', 8, 0, null);
insert into TSysDir values ('A08', '前台业务', 'A00', 1, 1, '', 8, 0, null);
insert into TSysDir values ('A0801', '小票查询', 'A08', 2, 1, '', 8, 1, 'pos.WinFacade.QueryRefNo, pos.WinFacade');
insert into TSysDir values ('A0802', 'VIP卡管理', 'A08', 2, 2, '', 8, 1, 'pos.Win32UIOnOperate.TDefVipListForm, pos.Win32UIOnOperate');
insert into TSysDir values ('A0803', '销售退货', 'A08', 2, 3, '', 8, 1, 'pos.Win32UIOnOperate.TBusSalRetListForm, pos.Win32UIOnOperate');
insert into TSysDir values ('A0804', '退货单(示例)', 'A08', 2, 4, '', 8, 1, 'SalRetExample.SalRetListForm, SalRetExample');
insert into TSysRolePri values ('R01', 'A0801', 1);
insert into TSysRolePri values ('R01', 'A0802', 1);
insert into TSysRolePri values ('R01', 'A0803', 1);
insert into TSysRolePri values ('R01', 'A0804', 1);
insert into TSysRolePri values ('R02', 'A0801', 1);

-- System and admin parameters.
create table TSysParm (ParmId varchar(10) primary key, ParmName varchar(50), ParmValue varchar(100));
create table TAdmParm (CateId varchar(10), ParmId varchar(10), ParmValue varchar(100), primary key (CateId, ParmId));

insert into TSysParm values ('D0130', '启用短信及其他管理模块', 'True');
insert into TSysParm values ('C0110', '颜色显示方式', '3');
insert into TSysParm values ('C0111', '尺码显示方式', '2');
insert into TSysParm values ('D0109', '单据列表选择方式', '30');
insert into TSysParm values ('1506', '单据起始月份', '2026-01');
insert into TAdmParm values ('POS', 'RETDAYS', '30');

-- Goods: colour and size groups, attributes, styles (IsValid = 1 valid, 0 expired) and their SKUs.
create table TDefClrGroup (ClrGId varchar(10) primary key, ClrGName varchar(50));
create table TDefClr (ClrGId varchar(10), Clr varchar(10), ClrName varchar(50), primary key (ClrGId, Clr));
create table TDefSizeGroup (SizeGId varchar(10) primary key, SizeGName varchar(50));
create table TDefSize (SizeGId varchar(10), Size varchar(10), SizeName varchar(50), ShowOrder int,
  primary key (SizeGId, Size));
create table TDefAttribDef (AttribDefId int primary key, AttribDefName varchar(50));
create table TDefAttrib (AttribDefId int, AttribCode varchar(10), AttribName varchar(50), primary key (AttribDefId, AttribCode));
create table TDefStyle (Style varchar(20) primary key, StyleName varchar(50), ClrGId varchar(10), SizeGId varchar(10),
  DPrice decimal(12,2), OuterNo varchar(20), IsValid int default 1, IsYangpin int default 0,
  Attrib1 varchar(10), Attrib2 varchar(10));
create table TDefSku (Sku varchar(30) primary key, Style varchar(20), Clr varchar(10), Size varchar(10), PName varchar(50));
create view VDefSkuName as
  select a.Sku, a.Style, b.StyleName, a.Clr, c.ClrName, a.Size, d.SizeName
  from TDefSku a, TDefStyle b, TDefClr c, TDefSize d
  where a.Style = b.Style and b.ClrGId = c.ClrGId and a.Clr = c.Clr and b.SizeGId = d.SizeGId and a.Size = d.Size;
-- Colour and size views (group and code with name), and the size table under the names the matrix SQL uses.
create view TDefClrView as select ClrGId, Clr, ClrName from TDefClr;
create view TDefSizeView as select SizeGId, Size, SizeName, ShowOrder from TDefSize;
create view Tmerchsize as select SizeGId sizegrp, Size sizeid, SizeName, ShowOrder showorder from TDefSize;

insert into TDefClrGroup values ('C1', '基本色');
insert into TDefClr values ('C1', '01', '黑色');
insert into TDefClr values ('C1', '02', '白色');
insert into TDefSizeGroup values ('Z1', '上装尺码');
insert into TDefSize values ('Z1', 'M', 'M码', 1);
insert into TDefSize values ('Z1', 'L', 'L码', 2);
insert into TDefAttribDef values (1, '季节');
insert into TDefAttribDef values (2, '品类');
insert into TDefAttrib values (1, 'S', '春夏');
insert into TDefAttrib values (1, 'W', '秋冬');
insert into TDefAttrib values (2, 'T', 'T恤');
insert into TDefAttrib values (2, 'J', '夹克');
insert into TDefStyle values ('ST001', '圆领T恤', 'C1', 'Z1', 99, 'W-ST001', 1, 0, 'S', 'T');
insert into TDefStyle values ('ST002', '休闲夹克', 'C1', 'Z1', 399, 'W-ST002', 1, 0, 'W', 'J');
insert into TDefStyle values ('ST900', '旧款衬衫', 'C1', 'Z1', 59, 'W-ST900', 0, 0, 'S', 'T');
insert into TDefSku values ('ST00101M', 'ST001', '01', 'M', '圆领T恤 黑色 M');
insert into TDefSku values ('ST00101L', 'ST001', '01', 'L', '圆领T恤 黑色 L');
insert into TDefSku values ('ST00102M', 'ST001', '02', 'M', '圆领T恤 白色 M');
insert into TDefSku values ('ST00201L', 'ST002', '01', 'L', '休闲夹克 黑色 L');
insert into TDefSku values ('ST90002M', 'ST900', '02', 'M', '旧款衬衫 白色 M');

-- Suppliers and factories with their accounts; pay ways; bill settings; reports.
create table TDefProvide (ProvideId varchar(20) primary key, ProvideName varchar(50));
create table TAccProvide (ProvideId varchar(20) primary key, Balance decimal(14,2) default 0);
create table TDefFactory (FactoryId varchar(20) primary key, FactoryName varchar(50));
create table TAccFactory (FactoryId varchar(20) primary key, Balance decimal(14,2) default 0);
create table TDefPayWay (PayWay varchar(10) primary key, PayWayName varchar(50));
create table TBillUserSet (UserId varchar(20), DirId varchar(20), SetValue varchar(200), primary key (UserId, DirId));
create table TSysBillIdGen (BillType varchar(20) primary key, Prefix varchar(10), CurrentNo int default 0);
create table TSysReportList (ReportId varchar(20) primary key, ReportName varchar(50), DirId varchar(20));
create table TSysReportFormats (ReportId varchar(20), FormatId varchar(20), FormatName varchar(50),
  primary key (ReportId, FormatId));

insert into TDefProvide values ('P01', '江南面料供应商');
insert into TAccProvide values ('P01', 0);
insert into TDefFactory values ('F01', '苏州服装厂');
insert into TAccFactory values ('F01', 0);
insert into TDefPayWay values ('01', '现金');
insert into TDefPayWay values ('02', '银行卡');
insert into TDefPayWay values ('03', '储值卡');
insert into TSysReportList values ('RPT01', '零售小票', 'A0801');
insert into TSysReportFormats values ('RPT01', 'F1', '标准小票');

-- Sales returns of a store (Orig) to another store (Dest): headers and lines. Dates are text: BillDate 'yyyy-MM-dd',
-- the stamps 'yyyy-MM-dd HH:mm:ss', OpDate as the client writes it. Checked = approved, Charged = posted to the stock
-- (once), Abolished = cancelled; ModifyDate stamps the last change of what the approval covers (BillDate, Orig, Dest,
-- ReturnType, the lines' Sku and PreQty): a bill changed after its CheckDate cannot be posted. Return types (Stopped = 1:
-- not offered for new bills); bill numbers: the prefix in TSysBillIdGen, a sequence per store and day in
-- TSysBillIdStore; the buyers' return prices of styles (else the style's DPrice).
create table TBusSalRet (MasterId varchar(30) primary key, BillDate varchar(10), Orig varchar(20), Dest varchar(20),
  ReturnType varchar(10), Remark varchar(200), Opr varchar(20), OpDate varchar(30), Checked int default 0,
  Checker varchar(20), CheckDate varchar(19), Charged int default 0, Charger varchar(20), ChargeDate varchar(19),
  Accepted int default 0, Accepter varchar(20), AcceptDate varchar(19), Abolished int default 0, ModifyDate varchar(19));
create table TBusSalRetDt (MasterId varchar(30), Sku varchar(30), PreQty int default 0, QtyOut int default 0,
  QtyIn int default 0, FobOut decimal(12,2) default 0, FobIn decimal(12,2) default 0, DPrice decimal(12,2) default 0,
  FPrice decimal(12,2) default 0, primary key (MasterId, Sku));
create view VDefSaleRetType as
  select '01' RetType, '正常退货' RetTypeName, 0 Stopped union select '02', '次品退货', 0
  union select '03', '换季退货', 0 union select '09', '其他退货', 1;
create table TSysBillIdStore (BillType varchar(20), Store varchar(20), BillDate varchar(8), CurrentNo int default 0,
  primary key (BillType, Store, BillDate));
create table TDefBuyerStylePrice (BuyerId varchar(20), Style varchar(20), RetPrice decimal(12,2),
  primary key (BuyerId, Style));

insert into TSysBillIdGen values ('TBusSalRet', 'TH', 0);
insert into TDefBuyerStylePrice values ('B01', 'ST001', 79);
insert into TBusSalRet values ('THS0120261201001', '2026-12-01', 'S01', 'S02', '03', '换季退回', 'ADMIN',
  '2026-12-01 10:00:00', 1, 'E01', '2026-12-01 15:00:00', 0, null, null, 0, null, null, 0, '2026-12-01 10:00:00');
insert into TBusSalRet values ('THS0120261205001', '2026-12-05', 'S01', 'S02', '02', '次品', 'ADMIN',
  '2026-12-05 09:30:00', 0, null, null, 0, null, null, 0, null, null, 0, '2026-12-05 09:30:00');
insert into TBusSalRetDt values ('THS0120261201001', 'ST00101M', 3, 0, 0, 0, 0, 99, 99);
insert into TBusSalRetDt values ('THS0120261201001', 'ST00201L', 1, 0, 0, 0, 0, 399, 399);
insert into TBusSalRetDt values ('THS0120261205001', 'ST00102M', 2, 0, 0, 0, 0, 99, 99);

-- Unique codes (唯一码) scanned into bills, one table per bill kind.
create table TBusPurchaseOly (MasterId varchar(30), Sku varchar(30), SkuOly varchar(40), BillStatus int default 0,
  primary key (MasterId, SkuOly));
create table TBusPurRetOly (MasterId varchar(30), Sku varchar(30), SkuOly varchar(40), BillStatus int default 0,
  primary key (MasterId, SkuOly));
create table TBusSaleOly (MasterId varchar(30), Sku varchar(30), SkuOly varchar(40), BillStatus int default 0,
  primary key (MasterId, SkuOly));
create table TBusSalRetOly (MasterId varchar(30), Sku varchar(30), SkuOly varchar(40), BillStatus int default 0,
  primary key (MasterId, SkuOly));
create table TBusRetailOly (MasterId varchar(30), Sku varchar(30), SkuOly varchar(40), BillStatus int default 0,
  primary key (MasterId, SkuOly));
create table TBusTranOly (MasterId varchar(30), Sku varchar(30), SkuOly varchar(40), BillStatus int default 0,
  primary key (MasterId, SkuOly));

-- Stored procedures: SQLite has none, so each body is kept here and SqlBridge carries out "Exec <ProcName> 'a',..."
-- by running the body with the arguments as @p1, @p2, ... P_BillCopy_SalRet copies a sales return (@p1 the source
-- bill, @p2 its type, @p3 the new bill date yyyy-MM-dd, @p4/@p5 the new origin/destination store, @p6 the quantity
-- rate, @p7 the direction 1 or -1, @p8 the operator) into a new bill numbered like the others: prefix + origin +
-- date + the store's sequence of that day.
create table TSysProcedure (ProcName varchar(50) primary key, Body text);
insert into TSysProcedure values ('P_BillCopy_SalRet', '
create temp table if not exists ProcNewId (Id varchar(30));
delete from ProcNewId;
insert or ignore into TSysBillIdStore (BillType, Store, BillDate, CurrentNo) values (''TBusSalRet'', @p4, replace(@p3, ''-'', ''''), 0);
update TSysBillIdStore set CurrentNo = max(CurrentNo, (select count(*) from TBusSalRet where MasterId like
  (select Prefix from TSysBillIdGen where BillType = ''TBusSalRet'') || @p4 || replace(@p3, ''-'', '''') || ''%'')) + 1
  where BillType = ''TBusSalRet'' and Store = @p4 and BillDate = replace(@p3, ''-'', '''');
insert into ProcNewId select (select Prefix from TSysBillIdGen where BillType = ''TBusSalRet'') || @p4 || replace(@p3, ''-'', '''')
  || substr(''000'' || CurrentNo, -3) from TSysBillIdStore where BillType = ''TBusSalRet'' and Store = @p4 and BillDate = replace(@p3, ''-'', '''');
insert into TBusSalRet (MasterId, BillDate, Orig, Dest, ReturnType, Remark, Opr, OpDate, ModifyDate)
  select (select Id from ProcNewId), @p3, @p4, @p5, ReturnType, ''复制自'' || MasterId, @p8, datetime(''now'', ''localtime''),
  datetime(''now'', ''localtime'') from TBusSalRet where MasterId = @p1;
insert into TBusSalRetDt (MasterId, Sku, PreQty, DPrice, FPrice)
  select (select Id from ProcNewId), Sku, PreQty * cast(@p6 as integer) * cast(@p7 as integer), DPrice, FPrice
  from TBusSalRetDt where MasterId = @p1;
');

-- Store stock by SKU: posting a sales return takes QtyOut from the origin and adds QtyIn to the destination.
-- The stores' last upload through the transfer tool.
create table TAccStock (Store varchar(20), Sku varchar(30), Qty int default 0, primary key (Store, Sku));
create table TSysStoreUpDate (Store varchar(20) primary key, LastUpDate varchar(19));

insert into TAccStock values ('S01', 'ST00101M', 20);
insert into TAccStock values ('S01', 'ST00201L', 5);
insert into TAccStock values ('S02', 'ST00101M', 4);

-- VIP cards (valid 0 not activated, 1 valid, 2 invalid; dates text 'yyyy-MM-dd'), their types and sexes. Member cards
-- (tdefcard: baseamt the balance) and stored-value cards (tbusdeposit by customerno: amount deposited, useamount spent)
-- with their logs; recharge records (Status 0 entered, 1 approved), shown with the holder by TDefCardValueView.
create table TDefVipType (VipType varchar(10) primary key, VipTypeName varchar(50), Grade int default 0,
  Discount decimal(8,4) default 1);
create view VDefSex as select '0' Sex, '女' SexName union select '1', '男';
create table TDefVip (CardNo varchar(30) primary key, VipName varchar(50), VipType varchar(10), Sex varchar(2),
  Store varchar(20), valid int default 0, ValidDate varchar(10), IdNo varchar(30), Birthday varchar(10), Age int,
  Phone varchar(30), Mobil varchar(30), Email varchar(50), Address varchar(100), Password varchar(50) default '',
  CreateDate varchar(19), Memo varchar(200));
create table tdefcard (cardno varchar(30) primary key, baseamt decimal(14,2) default 0, CreateDate varchar(19));
create table TDefCardLog (LogId integer primary key, CardNo varchar(30), LogDate varchar(19), Active varchar(20),
  Creater varchar(20), CreateDate varchar(19), Memo varchar(200), Amt decimal(14,2));
create table tbusdeposit (customerno varchar(30) primary key, amount decimal(14,2) default 0,
  useamount decimal(14,2) default 0);
create table TBusDepositLog (LogId integer primary key, CardNo varchar(30), LogDate varchar(19), Active varchar(20),
  Creater varchar(20), CreateDate varchar(19), Memo varchar(200), Amt decimal(14,2));
create table TDefCardValue (Id integer primary key, CardNo varchar(30), Status int default 0, LogDate varchar(19),
  AmtShou decimal(14,2) default 0, AmtChong decimal(14,2) default 0, ScoreSong int default 0, Creater varchar(20),
  CreateDate varchar(19), Checker varchar(20), CheckDate varchar(19), Memo varchar(200));
create view TDefCardValueView as
  select a.Id, a.Status, case a.Status when 1 then '已审核' else '未审核' end as StatusName, a.CardNo,
  b.VipName as VIPName, a.LogDate, a.AmtShou, a.AmtChong, a.ScoreSong, a.Creater, a.CreateDate, a.Checker,
  a.CheckDate, a.Memo
  from TDefCardValue a left join TDefVip b on a.CardNo = b.CardNo;

insert into TDefVipType values ('01', '普通卡', 1, 0.95);
insert into TDefVipType values ('02', '金卡', 2, 0.88);
insert into TDefVip values ('V0001', '陈小姐', '02', '0', 'S01', 1, '2027-12-31', '', '1990-05-01', 36, '021-6000001',
  '13900000001', 'chen@example.com', '', '1234', '2026-01-10 10:00:00', '会员卡');
insert into TDefVip values ('V0002', '周先生', '01', '1', 'S01', 1, '2027-06-30', '', '1985-08-15', 41, '', '13900000002',
  '', '', '', '2026-02-01 11:00:00', '储值卡');
insert into TDefVip values ('V0003', '吴小姐', '01', '0', 'S01', 0, '2027-12-31', '', '1998-03-20', 28, '', '13900000003',
  '', '', '', '2026-11-20 16:00:00', '');
insert into TDefVip values ('V0004', '郑先生', '01', '1', 'S01', 2, '2025-12-31', '', '1970-11-11', 56, '', '13900000004',
  '', '', '', '2024-01-05 09:00:00', '');
insert into TDefVip values ('V1001', '钱小姐', '02', '0', 'S02', 1, '2027-12-31', '', '1992-07-07', 34, '', '13900001001',
  '', '', '', '2026-03-03 12:00:00', '');
insert into TDefVip values ('V1002', '孙先生', '01', '1', 'S02', 0, '2027-12-31', '', '2000-01-01', 26, '', '13900001002',
  '', '', '', '2026-12-01 12:00:00', '');
insert into TDefVip values ('V1003', '李小姐', '01', '0', 'S02', 2, '2025-06-30', '', '1988-12-12', 38, '', '13900001003',
  '', '', '', '2023-06-30 12:00:00', '');
insert into tdefcard values ('V0001', 401, '2026-01-10 10:00:00');
insert into TDefCardLog values (1, 'V0001', '2026-01-10 10:00:00', '充值', 'ADMIN', '2026-01-10 10:00:00', '开卡充值', 500);
insert into TDefCardValue values (1, 'V0001', 1, '2026-01-10 10:00:00', 500, 500, 0, 'ADMIN', '2026-01-10 10:00:00',
  'ADMIN', '2026-01-10 10:00:00', '开卡充值');
insert into tbusdeposit values ('V0002', 1000, 200);
insert into TBusDepositLog values (1, 'V0002', '2026-02-01 11:00:00', '存款', 'ADMIN', '2026-02-01 11:00:00', '开卡存款', 1000);

-- Messages from head office to users (IsRead 1 once read).
create table TDefMsg (MsgId integer primary key, Sender varchar(20), Receiver varchar(20), Title varchar(100),
  Content varchar(500), SendDate varchar(19), IsRead int default 0, ReadDate varchar(19));

insert into TDefMsg values (1, 'HQ', 'ADMIN', '盘点通知', '请于月底前完成门店盘点。', '2026-12-10 09:00:00', 0, null);
insert into TDefMsg values (2, 'HQ', 'ADMIN', '新品到店', '秋冬新款已发货。', '2026-11-01 09:00:00', 1, '2026-11-01 10:00:00');

-- System parameters of the VIP screens (P004 VIP client type, P005 YES: show other stores' VIPs, P006 NO: do not edit
-- them) and the current stock month (receipts of earlier months may not be reversed).
insert into TSysParm values ('P004', 'VIP客户端类型', '0');
insert into TSysParm values ('P005', '显示其他店VIP', 'YES');
insert into TSysParm values ('P006', '修改其他店VIP', 'NO');
insert into TSysParm values ('D0140', '当前库存月份', '2026-12');

-- The transfer tool (PosTransfer.exe). Retail sales the stores upload: TBusRetail (Charged 1 once posted into the
-- store stock, Abolished 1 voided; RefNo and the time columns are the store's own receipt), its lines, payments,
-- vouchers and salespeople; numbers from TSysBillIdGen/TSysBillIdStore. Staff attendance the stores fill in
-- (TPersnWorkSchedule). Transfer parameters: P003 (NO: do not stamp the last upload), 1801 (YES: stock-take in the
-- store), 1104 (NO: prices by store from TAccStylePrice, else the style price for all stores).
create table TBusRetail (MasterId varchar(30) primary key, BillDate varchar(10), Store varchar(20), VipNo varchar(30),
  CardNO varchar(30), PayWay varchar(10), PayAmount decimal(14,2) default 0, TicketAmount decimal(14,2) default 0,
  TPayAmount decimal(14,2) default 0, HangUp int default 0, Opr varchar(20), OpDate varchar(19), Remark varchar(200),
  TransState int default 0, RefNo varchar(30), TicketFAmount decimal(14,2) default 0, DisModified int default 0,
  flag int default 0, MyHour int, MyMinute int, MySecond int, Manager varchar(20), Ext1 varchar(50), Ext2 varchar(50),
  Ext3 varchar(50), Ext4 varchar(50), Ext5 varchar(50), Charged int default 0, ChargeDate varchar(19),
  Abolished int default 0);
create table TBusRetailDt (MasterId varchar(30), Sku varchar(30), Qty int default 0, Fob decimal(14,2) default 0,
  DPrice decimal(14,2) default 0, Price decimal(14,2) default 0, FAmount decimal(14,2) default 0, Sales varchar(20),
  RetailPrice decimal(14,2) default 0, RetailDiscount decimal(8,4) default 1, SkuLine int, SkuStatus int default 0,
  NorDis int default 0, NorDisValue decimal(8,4) default 0, SingleDis int default 0, SingleDisId varchar(20),
  SingleDisType varchar(10), SingleDisContent varchar(200), SingleDisResultValue decimal(14,2) default 0,
  VipDis int default 0, VipDisVipNo varchar(30), VipDisValue decimal(8,4) default 0, VipDisResultValue decimal(14,2) default 0,
  MultiDis int default 0, MultiDisId varchar(20), MultiDisType varchar(10), MultiDisContent varchar(200),
  MultiDisResultValue decimal(14,2) default 0, TotalDis int default 0, TotalDisId varchar(20), TotalDisType varchar(10),
  TotalDisContent varchar(200), TotalDisResultValue decimal(14,2) default 0, TicketDisc decimal(14,2) default 0,
  Ext1 varchar(50), Ext2 varchar(50), Ext3 varchar(50), Ext4 varchar(50), Ext5 varchar(50), primary key (MasterId, SkuLine));
create table TBusRetailDtPw (MasterId varchar(30), Line int, PayWay varchar(10), PayAmount decimal(14,2) default 0,
  PrePayId varchar(50), primary key (MasterId, Line));
create table TBusVouchersUse (MasterId varchar(30), VouchNo varchar(30), BatchID varchar(20), VouchName varchar(50),
  ParValue decimal(14,2) default 0, useType int default 0, UsedAmt decimal(14,2) default 0, Creator varchar(20),
  CustName varchar(30), SendDate varchar(27), SendResult varchar(50), Checked int default 0, CheckDate varchar(27),
  PosDisId varchar(20), primary key (MasterId, VouchNo));
create table TBusRetailDtUser (MasterId varchar(30), UserID varchar(20), Ex1 varchar(50), Ex2 varchar(50), Ex3 varchar(50),
  Ex4 varchar(50), Ex5 varchar(50), Amt1 decimal(14,2) default 0, Amt2 decimal(14,2) default 0, Amt3 decimal(14,2) default 0,
  Amt4 decimal(14,2) default 0, Amt5 decimal(14,2) default 0, primary key (MasterId, UserID));
create table TPersnWorkSchedule (StoreID varchar(20), UserID varchar(20), date varchar(10), ClassID int,
  BeginTime varchar(19), EndTime varchar(19), primary key (StoreID, UserID, date, ClassID));

insert into TSysBillIdGen (BillType, Prefix, CurrentNo) values ('TBusRetail', 'LS', 0);
insert into TSysParm values ('P003', '记录最后上传日期', 'YES');
insert into TSysParm values ('1801', '门店盘点中', 'NO');
insert into TSysParm values ('1104', '各店统一价格', 'NO');
-- E01's two shifts of the day the database is made (times filled in by the store's upload), and the store's sample
-- receipt K01S01000002 of that day, uploaded and posted already (the tool then only marks it sent).
insert into TPersnWorkSchedule values ('S01', 'E01', date('now', 'localtime'), 1, null, null);
insert into TPersnWorkSchedule values ('S01', 'E01', date('now', 'localtime'), 2, null, null);
insert into TBusRetail (MasterId, BillDate, Store, PayWay, PayAmount, TPayAmount, Opr, OpDate, TransState, RefNo, MyHour,
  MyMinute, MySecond, Charged, ChargeDate) values ('LSS01SAMPLE0001', date('now', 'localtime'), 'S01', '01', 99, 99, 'ADMIN',
  date('now', 'localtime') || ' 10:05:12', 1, 'K01S01000002', 10, 5, 12, 1, date('now', 'localtime') || ' 10:30:00');
insert into TBusRetailDt (MasterId, Sku, Qty, Price, FAmount, Sales, RetailPrice, SkuLine) values
  ('LSS01SAMPLE0001', 'ST00101M', 1, 99, 99, 'E01', 99, 1);

-- Master data the stores download that the tables above do not hold: VIP discounts by style, promotions, vouchers,
-- the stores' style prices; the pay ways of member card and voucher.
create table TDefVipDis (VipType varchar(10), Style varchar(20), Discount decimal(8,4) default 1, primary key (VipType, Style));
create table TDefPosDis (PosDisId varchar(20) primary key, PosDisName varchar(50), DisType varchar(10), BeginDate varchar(10),
  EndDate varchar(10), DisContent varchar(200), DisValue decimal(14,4) default 0);
create table TDefVouchers (VouchNo varchar(30) primary key, BatchID varchar(20), VouchName varchar(50),
  ParValue decimal(14,2) default 0);
create table TAccStylePrice (Style varchar(20), Store varchar(20), FPrice decimal(14,2) default 0, Fob decimal(14,2) default 0,
  Pot decimal(14,2) default 0, ConVip int default 0, Abolished int default 0, RowVers bigint default 1,
  primary key (Style, Store));

insert into TDefPayWay values ('04', '会员卡');
insert into TDefPayWay values ('05', '购物券');
insert into TDefVipDis values ('02', 'ST002', 0.8);
insert into TDefPosDis values ('PD01', '冬季满减', '1', '2026-12-01', '2026-12-31', '满300减50', 50);
insert into TDefVouchers values ('Q001', 'B2026', '满减券', 20);
insert into TDefVouchers values ('Q002', 'B2026', '满减券', 20);
insert into TAccStylePrice values ('ST001', 'S01', 89, 89, 89, 0, 0, 1);
insert into TAccStylePrice values ('ST002', 'S01', 359, 359, 359, 0, 0, 1);
insert into TAccStylePrice values ('ST001', 'S02', 99, 99, 99, 0, 0, 1);

-- Row versions (SQL Server's rowversion): TSysRowVers holds the database's last version; every insert or update of a
-- style, SKU, VIP card or style price takes the next one into the row's RowVers, so a store downloads only the rows
-- changed since its last download.
create table TSysRowVers (Vers bigint);
insert into TSysRowVers values (1);
alter table TDefStyle add column RowVers bigint default 1;
alter table TDefSku add column RowVers bigint default 1;
alter table TDefVip add column RowVers bigint default 1;
create trigger TDefStyleIns after insert on TDefStyle begin update TSysRowVers set Vers = Vers + 1;
  update TDefStyle set RowVers = (select Vers from TSysRowVers) where rowid = new.rowid; end;
create trigger TDefStyleUpd after update on TDefStyle begin update TSysRowVers set Vers = Vers + 1;
  update TDefStyle set RowVers = (select Vers from TSysRowVers) where rowid = new.rowid; end;
create trigger TDefSkuIns after insert on TDefSku begin update TSysRowVers set Vers = Vers + 1;
  update TDefSku set RowVers = (select Vers from TSysRowVers) where rowid = new.rowid; end;
create trigger TDefSkuUpd after update on TDefSku begin update TSysRowVers set Vers = Vers + 1;
  update TDefSku set RowVers = (select Vers from TSysRowVers) where rowid = new.rowid; end;
create trigger TDefVipIns after insert on TDefVip begin update TSysRowVers set Vers = Vers + 1;
  update TDefVip set RowVers = (select Vers from TSysRowVers) where rowid = new.rowid; end;
create trigger TDefVipUpd after update on TDefVip begin update TSysRowVers set Vers = Vers + 1;
  update TDefVip set RowVers = (select Vers from TSysRowVers) where rowid = new.rowid; end;
create trigger TAccStylePriceIns after insert on TAccStylePrice begin update TSysRowVers set Vers = Vers + 1;
  update TAccStylePrice set RowVers = (select Vers from TSysRowVers) where rowid = new.rowid; end;
create trigger TAccStylePriceUpd after update on TAccStylePrice begin update TSysRowVers set Vers = Vers + 1;
  update TAccStylePrice set RowVers = (select Vers from TSysRowVers) where rowid = new.rowid; end;
