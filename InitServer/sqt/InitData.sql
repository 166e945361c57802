-- 数据初始化（第2步逐条执行，GO 分隔，HRD 换成新酒店编号）：SQL Server 写法的首次启动数据，取自 db/data.sql。
-- 酒店、连锁与操作员由向导自己写入，这里只有其余各行：操作员的酒店、角色与权限、系统参数、流水号规则、
-- 付款方式与业务项目、公付模板、默认会员类型、短信模板、一个入住标准、一个房型、楼栋与 301–303 三间房。
INSERT INTO t_h_user_hotel (user_id, hotel_code, isdefault) VALUES ('admin', 'HRD', '1')
GO

INSERT INTO t_h_role (role_code, role_name, hotel_code, creater, is_link_role) VALUES ('R0001', N'管理员', 'HRD', 'admin', 0)
GO

INSERT INTO t_h_user_role (user_id, role_code, hotel_code, creater, is_link_role) VALUES ('admin', 'R0001', 'HRD', 'admin', 0)
GO

INSERT INTO t_h_permission (perm_code, perm_name, hotel_code) VALUES
  ('M_YHGL', N'用户管理', 'HRD'), ('M_QT', N'前台接待', 'HRD'), ('M_KFGL', N'客房管理', 'HRD'),
  ('M_BB', N'报表中心', 'HRD'), ('M_CK', N'仓库管理', 'HRD'), ('M_HY', N'会员管理', 'HRD')
GO

INSERT INTO t_h_role_perm (role_code, perm_code, user_id, hotel_code, creater, is_link_role)
SELECT 'R0001', perm_code, 'admin', 'HRD', 'admin', 0 FROM t_h_permission
GO

-- the permissions the client checks (Common.Constants), per tab of the rights window (the tab's name as remark):
-- the tab's row at the top (parent code 0) and the codes checked under it (parent code the tab's row)
INSERT INTO t_h_role_perm (role_code, perm_code, perm_name, parent_code, user_id, hotel_code, creater, is_link_role, remark)
SELECT 'R0001', c, n, CASE WHEN LEN(c) = 4 THEN '0' ELSE LEFT(c, 4) END, 'admin', 'HRD', 'admin', 0, CASE WHEN c LIKE 'TSQX%' THEN N'特殊权限' ELSE N'前台营业' END FROM (
  SELECT 'QTYY' c, N'前台营业' n UNION SELECT 'QTYY0010', N'客人物品领取' UNION SELECT 'TSQX', N'特殊权限' UNION SELECT 'TSQX0002', N'编辑会员'
  UNION SELECT 'TSQX0003', N'作废会员' UNION SELECT 'TSQX0004', N'新增单位' UNION SELECT 'TSQX0005', N'停用单位' UNION SELECT 'TSQX0006', N'入住'
  UNION SELECT 'TSQX0007', N'续住' UNION SELECT 'TSQX0008', N'换房' UNION SELECT 'TSQX0009', N'联房' UNION SELECT 'TSQX0010', N'退房'
  UNION SELECT 'TSQX0011', N'改房态' UNION SELECT 'TSQX0012', N'房间设置' UNION SELECT 'TSQX0013', N'冲调账务' UNION SELECT 'TSQX0014', N'冲调消费款'
  UNION SELECT 'TSQX0015', N'冲调房费' UNION SELECT 'TSQX0016', N'冲调已收款' UNION SELECT 'TSQX0017', N'会员充值' UNION SELECT 'TSQX0018', N'迷你吧'
  UNION SELECT 'TSQX0019', N'反结账' UNION SELECT 'TSQX0020', N'免单' UNION SELECT 'TSQX0021', N'欠款退房' UNION SELECT 'TSQX0022', N'修改会员密码'
  UNION SELECT 'TSQX0023', N'改价' UNION SELECT 'TSQX0024', N'付押金' UNION SELECT 'TSQX0025', N'付房费' UNION SELECT 'TSQX0026', N'收款'
  UNION SELECT 'TSQX0027', N'退款' UNION SELECT 'TSQX0028', N'挂账' UNION SELECT 'TSQX0029', N'开发票' UNION SELECT 'TSQX0030', N'会员卡负充值'
  UNION SELECT 'TSQX0031', N'补发门卡' UNION SELECT 'TSQX0032', N'房费折扣' UNION SELECT 'TSQX0033', N'取消结账'
  UNION SELECT 'TSQX0035', N'撤销会员卡消费' UNION SELECT 'TSQX0050', N'删除发票' UNION SELECT 'TSQX0051', N'预订制卡'
  UNION SELECT 'TSQX0052', N'免费入住' UNION SELECT 'TSQX0053', N'取消自动计费' UNION SELECT 'TSQX0054', N'撤销账套结账') codes
GO

INSERT INTO t_h_sys_constant (code, name, type, first_value, second_value, hotel_code, can_mod) VALUES
  ('T_HTIME', N'退房时间', 'XT', '12:00', '18:00', 'HRD', 1),
  ('M_YHGL', N'用户管理', 'XT', '1', NULL, 'HRD', 1),
  ('Y-YH', N'优惠', 'YH', '1', NULL, 'HRD', 1),
  ('P-TYPE', N'打印方式', 'XT', '0', NULL, 'HRD', 1),
  ('P-KNOW', N'打印提示', 'XT', '0', NULL, 'HRD', 1),
  ('C_MS', N'结账模式', 'XT', '0', NULL, 'HRD', 1),
  ('M_HYCX', N'会员查询模糊控制', 'XT', '0', NULL, 'HRD', 1),
  ('C_XZRZ', N'同一证件限住一间房', 'XT', '0', NULL, 'HRD', 1),
  ('C-LCRZ', N'凌晨入住时间', 'XT', '06:00', NULL, 'HRD', 1),
  ('QJ-CY', N'余额警告值', '0', '100', NULL, 'HRD', 1)
GO

-- read by code: the reservation tab and its job (客房预订自动取消, 1 cancels overdue reservations), the print switches of 085 CommonPrint
-- (P-RZ, P-ZD, P-YJ, P-YD, P-RKD, P-HF: 0 no, 1 print, 2 ask; P-YL: 1 preview; C_SYY: 1 original template; the deposit slip's P_DISPLAYFJ, P_DISPLAYID: 1 masks),
-- the hour the occupied-to-dirty job runs at (ZKZZ)
INSERT INTO t_h_sys_constant (code, name, type, first_value, second_value, hotel_code, can_mod) VALUES
  ('C_YDQX', N'客房预订自动取消', 'XT', '0', NULL, 'HRD', 1),
  ('C_SYY', N'试用天数规则提示', 'XT', '0', NULL, 'HRD', 1),
  ('P-RZ', N'入住单', 'XT', '1', NULL, 'HRD', 1),
  ('P-ZD', N'租金单', 'XT', '1', NULL, 'HRD', 1),
  ('P-YJ', N'押金单', 'XT', '1', NULL, 'HRD', 1),
  ('P-YL', N'打印预览', 'XT', '1', NULL, 'HRD', 1),
  ('P-YD', N'预订单', 'XT', '1', NULL, 'HRD', 1),
  ('P-RKD', N'入库单', 'XT', '1', NULL, 'HRD', 1),
  ('P-HF', N'换房单', 'XT', '1', NULL, 'HRD', 1),
  ('P_DISPLAYFJ', N'打印押解单显示房价', 'XT', '0', NULL, 'HRD', 1),
  ('P_DISPLAYID', N'打印押解单显示类型', 'XT', '0', NULL, 'HRD', 1),
  ('ZKZZ', N'在住房转脏房时间', 'XT', '01:00', NULL, 'HRD', 1)
GO

-- the room-state board's filters (RoomStateViewModel: type 2 in this order, each filtering by its second value)
INSERT INTO t_h_sys_constant (code, name, type, first_value, second_value, hotel_code, can_mod) VALUES
  (NULL, N'全部', '2', NULL, 'ALL', 'HRD', 1), (NULL, N'空房', '2', NULL, 'VC', 'HRD', 1),
  (NULL, N'住人', '2', NULL, 'OC', 'HRD', 1), (NULL, N'维修', '2', NULL, 'OO', 'HRD', 1)
GO

-- the intermediaries' categories (中介类别, type MEDI: the intermediary list filters by them, 全部 for all; the intermediary window
-- offers the others, shown by first value; the intermediary picker names each intermediary's category)
INSERT INTO t_h_sys_constant (code, name, type, first_value, second_value, hotel_code, can_mod) VALUES
  ('MEDI-ALL', N'全部', 'MEDI', N'全部', NULL, 'HRD', 1), ('MEDI-WLZJ', N'网络中介', 'MEDI', N'网络中介', NULL, 'HRD', 1),
  ('MEDI-LXS', N'旅行社', 'MEDI', N'旅行社', NULL, 'HRD', 1), ('MEDI-BDZJ', N'本地中介', 'MEDI', N'本地中介', NULL, 'HRD', 1)
GO

-- the chain's global parameters (GlobalSettingVm: isLink = 1, shown as check boxes)
UPDATE t_h_sys_constant SET isLink = 1, control_type = '0', parent_tab = '1' WHERE code IN ('M_YHGL', 'M_HYCX')
GO

INSERT INTO t_h_serial (serial_code, serial_factor, hotel_code)
SELECT c, 0, 'HRD' FROM (SELECT 'BC' c UNION SELECT 'CKD' UNION SELECT 'CZRELA' UNION SELECT 'DDGX' UNION SELECT 'DJ'
  UNION SELECT 'DWJZD' UNION SELECT 'DWYSKD' UNION SELECT 'EVENT' UNION SELECT 'EVRULE' UNION SELECT 'HBM' UNION SELECT 'HFD'
  UNION SELECT 'HJS' UNION SELECT 'HSTAND' UNION SELECT 'HYA' UNION SELECT 'HYCZD' UNION SELECT 'HYDJD' UNION SELECT 'HZW'
  UNION SELECT 'JFDHLPD' UNION SELECT 'JOB' UNION SELECT 'MEDI' UNION SELECT 'MXZD' UNION SELECT 'QCID' UNION SELECT 'RFJ'
  UNION SELECT 'RFX' UNION SELECT 'RKD' UNION SELECT 'RLD' UNION SELECT 'RZD' UNION SELECT 'UDDH' UNION SELECT 'UGUEST'
  UNION SELECT 'UHYLX' UNION SELECT 'UNIT' UNION SELECT 'UZLWP' UNION SELECT 'WCK' UNION SELECT 'WCKD' UNION SELECT 'WDP'
  UNION SELECT 'WDW' UNION SELECT 'WFL' UNION SELECT 'WGYS' UNION SELECT 'WHP' UNION SELECT 'WPD' UNION SELECT 'WRKD'
  UNION SELECT 'YD' UNION SELECT 'YDD' UNION SELECT 'YDJD' UNION SELECT 'YDPCH' UNION SELECT 'YDPF' UNION SELECT 'YJ'
  UNION SELECT 'YJD' UNION SELECT 'ZCQ' UNION SELECT 'ZHH' UNION SELECT 'ZJJZD' UNION SELECT 'ZJYSKD' UNION SELECT 'ZT') codes
GO

-- the reservation batch number counts per day: yyyyMMdd and a three-digit sequence (UpdateorAddUReserve_new)
UPDATE t_h_serial SET serial_factor = 20000101001 WHERE serial_code = 'YDPCH'
GO

-- payment-method codes (UpdateorAddHSettlement)
INSERT INTO t_h_serial (serial_code, serial_factor, hotel_code) VALUES ('UZFFS', 0, 'HRD')
GO

-- the business types that unit and intermediary postings carry (SelectUnitAccount names them from here)
INSERT INTO t_h_settlement (code, name, parent_code, hotel_code, system_default) VALUES
  ('YW-JS-GZ-DW', N'挂账-单位', 'YW-JS-GZ', 'HRD', '0'), ('YW-JS-GZ-ZJ', N'挂账-中介', 'YW-JS-GZ', 'HRD', '0')
GO

INSERT INTO t_u_pay_method (pay_code, pay_name, hotel_code) VALUES
  ('YW-JS-SK-XJ', N'现金', 'HRD'), ('YW-JS-SK-YHK', N'银行卡', 'HRD'), ('YW-JS-SK-ZP', N'支票', 'HRD')
GO

-- the default 公付 template a team check-in needs, and the default member type (system_default '0') whose prices a walk-in gets
INSERT INTO t_u_male_model (hotelcode, code, name) VALUES ('HRD', 'GF01', N'默认公付模板')
GO

INSERT INTO t_u_member_type (type_code, type_name, hotel_code, checkin_standard, system_default)
VALUES ('UHYLX150114000001', N'散客', 'HRD', 'HSTAND150117000001', '0')
GO

-- the SMS templets by the ids CreateSmsQueue asks for (1 new member … 12 reservation), off until the hotel gives one a content and turns it on;
-- the ids are written as they are, through IDENTITY_INSERT where the table numbers its rows itself
IF OBJECTPROPERTY(OBJECT_ID('t_s_templet'), 'TableHasIdentity') = 1 SET IDENTITY_INSERT t_s_templet ON
INSERT INTO t_s_templet (id, hotel_code, is_send) VALUES
  (1, 'HRD', 0), (2, 'HRD', 0), (3, 'HRD', 0), (4, 'HRD', 0), (5, 'HRD', 0), (6, 'HRD', 0),
  (7, 'HRD', 0), (8, 'HRD', 0), (9, 'HRD', 0), (11, 'HRD', 0), (12, 'HRD', 0)
IF OBJECTPROPERTY(OBJECT_ID('t_s_templet'), 'TableHasIdentity') = 1 SET IDENTITY_INSERT t_s_templet OFF
GO

-- nightly room fee (auto charging): each day runs to 12:00 the next day (out_room_model 1), the next day is charged at 18:00 (full_model 1)
INSERT INTO t_h_standard (standard_code, standard_name, hotel_code, charge_way, is_top_flag, start_time, out_time, out_room_model, full_model, full_time, creater)
VALUES ('HSTAND150117000001', N'标准', 'HRD', '0', 1, 6, '2000-01-01 12:00:00', '1', '1', '2000-01-01 18:00:00', 'admin')
GO

INSERT INTO t_r_room_type (room_type_code, room_type_title, hotel_code, market_price, individual_price, members_price,
  agreement_price, mediation_price, hours_price, first_deposit, room_num, publish)
VALUES ('RT01', N'标准间', 'HRD', 298, 268, 238, 228, 248, 98, 100, 3, '1')
GO

INSERT INTO t_r_building (code, title, hotel_code, parent_code) VALUES ('B01', N'主楼', 'HRD', '0'), ('F03', N'3层', 'HRD', 'B01')
GO

INSERT INTO t_r_room (room_code, room_no, room_type_code, building, floor, hotel_code, room_state_code, publish, interface_code,
  door_lock_build, door_lock_floor, door_lock_num, create_time, creater)
VALUES ('RM301', '301', 'RT01', 'B01', 'F03', 'HRD', 'VC', '1', 'LockT307rc71', '1', '3', '301', GETDATE(), 'admin'),
       ('RM302', '302', 'RT01', 'B01', 'F03', 'HRD', 'VC', '1', 'LockT307rc71', '1', '3', '302', GETDATE(), 'admin'),
       ('RM303', '303', 'RT01', 'B01', 'F03', 'HRD', 'VC', '1', 'LockT307rc71', '1', '3', '303', GETDATE(), 'admin')
GO

-- the payment kinds of the pay methods above as settlement items (the reversal report names a reversed payment from here), and the
-- member-card payment, deposits, refunds, reservation deposits (named as PayReservationVM names them), cheque and voucher that the front
-- desk's windows (collection, deposit, refund, other) name their lines from
INSERT INTO t_h_settlement (code, name, parent_code, hotel_code, system_default) VALUES
  ('YW-JS-SK-XJ', N'现金', 'YW-JS-SK', 'HRD', '0'), ('YW-JS-SK-YHK', N'银行卡', 'YW-JS-SK', 'HRD', '0'), ('YW-JS-SK-ZP', N'支票', 'YW-JS-SK', 'HRD', '0'),
  ('YW-JS-SK-HYK', N'会员卡', 'YW-JS-SK', 'HRD', '0'), ('YW-JS-SK-JFZF', N'积分支付', 'YW-JS-SK', 'HRD', '0'),
  ('YW-JS-YJ-XJ', N'现金押金', 'YW-JS-YJ', 'HRD', '0'), ('YW-JS-YJ-YHK', N'银行卡押金', 'YW-JS-YJ', 'HRD', '0'),
  ('YW-JS-YJ-YSQ', N'预授权', 'YW-JS-YJ', 'HRD', '0'), ('YW-JS-YJ-HYDB', N'会员担保', 'YW-JS-YJ', 'HRD', '0'),
  ('YW-JS-TK-XJ', N'现金退款', 'YW-JS-TK', 'HRD', '0'), ('YW-JS-TK-YHK', N'银行卡退款', 'YW-JS-TK', 'HRD', '0'),
  ('YW-JS-DJ-XJ', N'现金订金', 'YW-JS-DJ', 'HRD', '0'), ('YW-JS-DJ-YHK', N'银行卡订金', 'YW-JS-DJ', 'HRD', '0'),
  ('YW-JS-DJ-YSQ', N'预授权订金', 'YW-JS-DJ', 'HRD', '0'),
  ('YW-JS-ZP', N'支票', 'YW-JS', 'HRD', '0'), ('YW-JS-DJJ', N'代金券', 'YW-JS', 'HRD', '0')
GO

-- the business items that postings carry, under their parent business (names as 012 Common gives them): room fees and consumption
-- (the item pickers list the children of YW-SR-FF / YW-SR-XF; a reversed line, in part or in full, keeps its own type), unit settlement,
-- unit prepayment and member recharge (the reversal report and SelectUnitAccount name each posting from here)
INSERT INTO t_h_settlement (code, name, parent_code, hotel_code, system_default) VALUES
  ('YW-SR-FF-QRZ', N'全日租', 'YW-SR-FF', 'HRD', '0'), ('YW-SR-FF-BRZ', N'半日租', 'YW-SR-FF', 'HRD', '0'),
  ('YW-SR-FF-ZD', N'钟点房费', 'YW-SR-FF', 'HRD', '0'), ('YW-SR-FF-FFZK', N'房费折扣', 'YW-SR-FF', 'HRD', '0'),
  ('YW-SR-FF-JCF', N'加床费', 'YW-SR-FF', 'HRD', '0'), ('YW-SR-FF-NOSHOW', N'NoShow房费', 'YW-SR-FF', 'HRD', '0'),
  ('YW-SR-XF-KFB', N'客房部消费', 'YW-SR-XF', 'HRD', '0'), ('YW-SR-XF-PC', N'赔偿', 'YW-SR-XF', 'HRD', '0'),
  ('YW-SR-XF-HY', N'会议', 'YW-SR-XF', 'HRD', '0'), ('YW-SR-XF-DH', N'电话', 'YW-SR-XF', 'HRD', '0'),
  ('YW-SR-XF-CY', N'餐饮', 'YW-SR-XF', 'HRD', '0'), ('YW-SR-XF-KL', N'康乐', 'YW-SR-XF', 'HRD', '0'),
  ('YW-SR-XF-QT', N'其他消费', 'YW-SR-XF', 'HRD', '0'),
  ('YW-DWJS-SK-XJ', N'单位结算-现金', 'YW-DWJS-SK', 'HRD', '0'), ('YW-DWJS-SK-YHK', N'单位结算-银行卡', 'YW-DWJS-SK', 'HRD', '0'),
  ('YW-DWJS-SK-AliPay', N'支付宝收款', 'YW-DWJS-SK', 'HRD', '0'), ('YW-DWJS-SK-WeChatPay', N'微信收款', 'YW-DWJS-SK', 'HRD', '0'),
  ('YW-DWJS-MD', N'单位结算-免单', 'YW-DWJS', 'HRD', '0'), ('YW-DWJS-ZP', N'单位结算-支票', 'YW-DWJS', 'HRD', '0'),
  ('YW-DWJS-YSK', N'单位结算-预收款', 'YW-DWJS', 'HRD', '0'), ('YW-DWJS-FY', N'中介返佣', 'YW-DWJS', 'HRD', '0'),
  ('YW-DWJS-ZFYJ', N'单位结算-佣金', 'YW-DWJS', 'HRD', '0'), ('YW-DWJS-HYK', N'单位结算-会员卡', 'YW-DWJS', 'HRD', '0'),
  ('YW-DWJS-TK-XJ', N'现金退款', 'YW-DWJS-TK', 'HRD', '0'), ('YW-DWJS-TK-YHK', N'银行卡退款', 'YW-DWJS-TK', 'HRD', '0'),
  ('YW-DWJS-TK-AliPay', N'支付宝退款', 'YW-DWJS-TK', 'HRD', '0'), ('YW-DWJS-TK-WeChatPay', N'微信退款', 'YW-DWJS-TK', 'HRD', '0'),
  ('YW-DWYSK-XJ', N'预收款-现金', 'YW-DWYSK', 'HRD', '0'), ('YW-DWYSK-YHK', N'预收款-银行卡', 'YW-DWYSK', 'HRD', '0'),
  ('YW-DWYSK-ZP', N'预收款-支票', 'YW-DWYSK', 'HRD', '0'),
  ('YW-CZ-SR-XJ', N'现金充值', 'YW-CZ-SR', 'HRD', '0'), ('YW-CZ-SR-YHK', N'银行卡充值', 'YW-CZ-SR', 'HRD', '0'),
  ('YW-CZ-SR-ZS', N'充值赠送', 'YW-CZ-SR', 'HRD', '0')
GO
