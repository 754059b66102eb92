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
insert into TSysRolePri values ('R01', 'A0801', 1);
insert into TSysRolePri values ('R01', 'A0802', 1);
insert into TSysRolePri values ('R01', 'A0803', 1);
insert into TSysRolePri values ('R02', 'A0801', 1);

-- System and admin parameters.
create table TSysParm (ParmId varchar(10) primary key, ParmName varchar(50), ParmValue varchar(100));
create table TAdmParm (CateId varchar(10), ParmId varchar(10), ParmValue varchar(100), primary key (CateId, ParmId));

insert into TSysParm values ('D0130', '启用短信及其他管理模块', 'True');
insert into TSysParm values ('C0110', '颜色显示方式', '3');
insert into TSysParm values ('C0111', '尺码显示方式', '2');
insert into TSysParm values ('D0109', '单据默认天数', '30');
insert into TSysParm values ('1506', '单据唯一码', '0');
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
