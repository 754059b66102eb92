-- Store database: the schema of a store's local POS database in SQLite (it stands in for the store's Access file),
-- with the few rows a fresh store database needs and a few sample receipts (at the end).
-- Create it with: sqlite3 out/store.db < POS/store.sql
-- Dates are text, as the code writes and compares them: post_date and InfoDate 'yyyy-MM-dd', op_date and the
-- attendance times 'yyyy-MM-dd HH:mm:ss'. A datetime column would come back as DateTime and print by culture.

-- Receipts. td_saled is the receipt header: hangup 1 = hung up (not paid yet), 0 = paid; transstate 0 = not uploaded,
-- 1 = uploaded. HelpTranstate is the display copy of transstate that the receipt query fills (a bool column there).
-- Ext2 holds the original number on a reversal copy. flag is the counter-settled mark (柜组已结算标记).
create table td_saled (ref_no varchar(30) primary key, post_date varchar(10), MyHour int, MyMinute int, MySecond int,
  vipno varchar(30), card_no varchar(30), ref_box varchar(30), payway varchar(10), payamount decimal(14,2) default 0,
  ticketamount decimal(14,2) default 0, ticketfamount decimal(14,2) default 0, t_qty int default 0,
  t_amount decimal(14,2) default 0, opr varchar(20), op_date varchar(19), Manager varchar(20), remark varchar(200),
  flag int default 0, hangup int default 0, transstate int default 0, HelpTranstate bit default 0,
  Ext1 varchar(50), Ext2 varchar(50), Ext3 varchar(50), Ext4 varchar(50), Ext5 varchar(50));
-- Receipt lines: price the list price, discount a rate (1 = none), fprice the price paid, amount the line total,
-- sales the salesperson. The *Dis columns record the promotions applied to the line, as on the server's TBusRetailDt.
create table td_saled_dt (ref_no varchar(30), line int, sku varchar(30), style varchar(20), style_name varchar(50),
  clr varchar(10), size varchar(10), fcode varchar(30), qty int default 0, price decimal(14,2) default 0,
  discount decimal(8,4) default 1, fprice decimal(14,2) default 0, amount decimal(14,2) default 0, sales varchar(20),
  skustatus int default 0,
  NorDis int default 0, NorDisValue decimal(8,4) default 0,
  SingleDis int default 0, SingleDisId varchar(20), SingleDisType varchar(10), SingleDisContent varchar(200),
  SingleDisResultValue decimal(14,2) default 0,
  VipDis int default 0, VipDisVipNo varchar(30), VipDisValue decimal(8,4) default 0, VipDisResultValue decimal(14,2) default 0,
  MultiDis int default 0, MultiDisId varchar(20), MultiDisType varchar(10), MultiDisContent varchar(200),
  MultiDisResultValue decimal(14,2) default 0,
  TotalDis int default 0, TotalDisId varchar(20), TotalDisType varchar(10), TotalDisContent varchar(200),
  TotalDisResultValue decimal(14,2) default 0,
  TicketDisc decimal(14,2) default 0,
  Ext1 varchar(50), Ext2 varchar(50), Ext3 varchar(50), Ext4 varchar(50), Ext5 varchar(50),
  primary key (ref_no, line));
-- Payment lines: payway a tc_payway code ('-1' = voucher fee), describ its name, PrePayId the card paid with.
create table td_saled_dt1 (ref_no varchar(30), line int, payway varchar(10), describ varchar(50),
  paynum decimal(14,2) default 0, PrePayId varchar(50), primary key (ref_no, line));
-- Vouchers sent (useType 1) or used (any other value) on a receipt; MasterId is the receipt's ref_no.
create table TBusVouchersUse (MasterId varchar(30), VouchNo varchar(30), BatchID varchar(20), VouchName varchar(50),
  ParValue decimal(14,2) default 0, useType int default 0, UsedAmt decimal(14,2) default 0, Creator varchar(20),
  PosDisId varchar(20), primary key (MasterId, VouchNo));
-- Salespeople of a receipt: UserID the employee, Ex1 the employee's name.
create table TBusRetailDtUser (MasterId varchar(30), UserID varchar(20),
  Ex1 varchar(50), Ex2 varchar(50), Ex3 varchar(50), Ex4 varchar(50), Ex5 varchar(50),
  Amt1 decimal(14,2) default 0, Amt2 decimal(14,2) default 0, Amt3 decimal(14,2) default 0,
  Amt4 decimal(14,2) default 0, Amt5 decimal(14,2) default 0, primary key (MasterId, UserID));

-- Staff attendance (柜组考勤), uploaded to the server's TPersnWorkSchedule: TranStatus 0 = not uploaded, 1 = uploaded.
create table UserScheduleInfo (StoreID varchar(20), UserID varchar(20), InfoDate varchar(10), ClassID int,
  BeginTime varchar(19), EndTime varchar(19), TranStatus int default 0, primary key (StoreID, UserID, InfoDate, ClassID));

-- Local system parameters: P008 the stored-value card pay way, P010 the member card pay way (tc_payway codes).
create table sys_parm (id varchar(10) primary key, value varchar(100), name varchar(50));

insert into sys_parm values ('P008', '03', '储值卡付款方式');
insert into sys_parm values ('P010', '04', '会员卡付款方式');

-- Master data, local copies that the download fills from the head office (server table in brackets):
-- stores [TDefStore], users [TSysUser], employees [TDefEmp], pay ways [TDefPayWay], styles [TDefStyle; price from
-- DPrice], SKUs [TDefSku], style prices of the store [TAccStylePrice, or tc_style.price when prices are unified],
-- VIP cards [TDefVip; valid 0 = not activated, 1 = valid, 2 = expired], VIP types [TDefVipType], VIP discounts
-- [TDefVipDis], promotions [TDefPosDis], vouchers [TDefVouchers].
create table tc_store (Store varchar(20) primary key, StoreName varchar(50), BuyerId varchar(20));
create table tc_user (UserId varchar(20) primary key, UserName varchar(50), Password varchar(50), StoreId varchar(20));
create table tc_emp (EmpId varchar(20) primary key, EmpName varchar(50), Store varchar(20));
create table tc_payway (payway varchar(10) primary key, describ varchar(50));
create table tc_style (style varchar(20) primary key, style_name varchar(50), price decimal(14,2) default 0);
create table tc_sku (Sku varchar(30) primary key, Style varchar(20), Clr varchar(10), Size varchar(10), PName varchar(50));
create table tc_styleprice (style varchar(20), store varchar(20), fprice decimal(14,2) default 0, fob decimal(14,2) default 0,
  pot decimal(14,2) default 0, convip int default 0, abolished int default 0, primary key (style, store));
create table tc_vip (CardNo varchar(30) primary key, VipName varchar(50), VipType varchar(10), Store varchar(20),
  valid int default 0, ValidDate varchar(10));
create table tc_viptype (VipType varchar(10) primary key, VipTypeName varchar(50), Grade int default 0);
create table tc_vipdis (VipType varchar(10), Style varchar(20), Discount decimal(8,4) default 1,
  primary key (VipType, Style));
create table tc_posdis (PosDisId varchar(20) primary key, PosDisName varchar(50), DisType varchar(10),
  BeginDate varchar(10), EndDate varchar(10), DisContent varchar(200), DisValue decimal(14,4) default 0);
create table tc_vouchers (VouchNo varchar(30) primary key, BatchID varchar(20), VouchName varchar(50),
  ParValue decimal(14,2) default 0);

insert into tc_payway values ('01', '现金');
insert into tc_payway values ('02', '银行卡');
insert into tc_payway values ('03', '储值卡');
insert into tc_payway values ('04', '会员卡');
insert into tc_payway values ('05', '购物券');

-- Download bookkeeping: per server table, the row version reached by the last complete download (LastVers) and the
-- one the running download goes up to (NewVers, set before the download, copied to LastVers after it).
create table sys_rowvers (TableName varchar(30) primary key, LastVers bigint default 0, NewVers bigint default 0,
  DownDate varchar(19));

insert into sys_rowvers (TableName) values ('TDefVipDis');
insert into sys_rowvers (TableName) values ('TDefVipType');
insert into sys_rowvers (TableName) values ('TSysUser');
insert into sys_rowvers (TableName) values ('TDefEmp');
insert into sys_rowvers (TableName) values ('TDefPayWay');
insert into sys_rowvers (TableName) values ('TDefPosDis');
insert into sys_rowvers (TableName) values ('TDefStore');
insert into sys_rowvers (TableName) values ('TDefSku');
insert into sys_rowvers (TableName) values ('TDefStyle');
insert into sys_rowvers (TableName) values ('TAccStylePrice');
insert into sys_rowvers (TableName) values ('TDefVip');
insert into sys_rowvers (TableName) values ('TDefVouchers');

-- Staff attendance of the day the database is made, not yet uploaded: E01's first shift.
insert into UserScheduleInfo values ('S01', 'E01', date('now', 'localtime'), 1, date('now', 'localtime') || ' 09:00:00',
  date('now', 'localtime') || ' 18:00:00', 0);
-- Sample receipts of store S01 (南京路店) at POS 01, on the head office's sample styles, SKUs, salespeople and VIP
-- cards: four of the day the database is made (cash; bank card; the stored-value card V0002, 200 of it and the rest in
-- cash; the member card V0001) and one cash receipt of the 20th of the month before, already uploaded. The head office's
-- balances include these payments (V0002's useamount 200, V0001's baseamt 401 after its 500 charge).
insert into td_saled (ref_no, post_date, MyHour, MyMinute, MySecond, vipno, card_no, payway, payamount, t_qty, t_amount, opr,
  op_date, remark, transstate) values
  ('K01S01000001', date('now', 'localtime', 'start of month', '-1 month', '+19 days'), 15, 42, 10, null, null, '01', 99, 1, 99,
   'ADMIN', date('now', 'localtime', 'start of month', '-1 month', '+19 days') || ' 15:42:10', '', 1),
  ('K01S01000002', date('now', 'localtime'), 10, 5, 12, null, null, '01', 99, 1, 99, 'ADMIN',
   date('now', 'localtime') || ' 10:05:12', '', 0),
  ('K01S01000003', date('now', 'localtime'), 11, 20, 45, null, null, '02', 498, 2, 498, 'ADMIN',
   date('now', 'localtime') || ' 11:20:45', '', 0),
  ('K01S01000004', date('now', 'localtime'), 14, 32, 8, 'V0002', 'V0002', '03', 399, 1, 399, 'ADMIN',
   date('now', 'localtime') || ' 14:32:08', '', 0),
  ('K01S01000005', date('now', 'localtime'), 16, 10, 30, 'V0001', 'V0001', '04', 99, 1, 99, 'ADMIN',
   date('now', 'localtime') || ' 16:10:30', '', 0);
insert into td_saled_dt (ref_no, line, sku, style, style_name, clr, size, qty, price, discount, fprice, amount, sales) values
  ('K01S01000001', 1, 'ST00101L', 'ST001', '圆领T恤', '01', 'L', 1, 99, 1, 99, 99, 'E01'),
  ('K01S01000002', 1, 'ST00101M', 'ST001', '圆领T恤', '01', 'M', 1, 99, 1, 99, 99, 'E01'),
  ('K01S01000003', 1, 'ST00201L', 'ST002', '休闲夹克', '01', 'L', 1, 399, 1, 399, 399, 'E01'),
  ('K01S01000003', 2, 'ST00102M', 'ST001', '圆领T恤', '02', 'M', 1, 99, 1, 99, 99, 'E01'),
  ('K01S01000004', 1, 'ST00201L', 'ST002', '休闲夹克', '01', 'L', 1, 399, 1, 399, 399, 'E01'),
  ('K01S01000005', 1, 'ST00101M', 'ST001', '圆领T恤', '01', 'M', 1, 99, 1, 99, 99, 'E01');
insert into td_saled_dt1 (ref_no, line, payway, describ, paynum, PrePayId) values
  ('K01S01000001', 1, '01', '现金', 99, ''),
  ('K01S01000002', 1, '01', '现金', 99, ''),
  ('K01S01000003', 1, '02', '银行卡', 498, ''),
  ('K01S01000004', 1, '03', '储值卡', 200, 'V0002'),
  ('K01S01000004', 2, '01', '现金', 199, ''),
  ('K01S01000005', 1, '04', '会员卡', 99, 'V0001');
insert into TBusRetailDtUser (MasterId, UserID, Ex1) values
  ('K01S01000001', 'E01', '李营业员'), ('K01S01000002', 'E01', '李营业员'), ('K01S01000003', 'E01', '李营业员'),
  ('K01S01000004', 'E01', '李营业员'), ('K01S01000005', 'E01', '李营业员');
