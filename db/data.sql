-- First-start data: one hotel and its link, one operator with a role and its permissions, the system
-- constants and serial-number rules the code reads by code, payment methods, a room type, a standard,
-- a building and a few rooms. The hotel carries no register code: the licence check refuses it.
INSERT INTO t_h_link (link_code, link_name, islink, hotel_num, station_num) VALUES ('L0001', '演示连锁', 0, 1, 1);
INSERT INTO t_h_hotel (hotel_code, link_code, name, address, tel, create_time, version, version_type)
VALUES ('H0001', 'L0001', '演示酒店', '上海市', '021-00000000', NOW(), '1.0', '1');

INSERT INTO t_h_user (user_id, password, name, hotel_code, link_code, forbidden, is_link, create_time, session_invalid_time)
VALUES ('admin', '123456', '管理员', 'H0001', 'L0001', 0, 0, NOW(), 1800000);
INSERT INTO t_h_user_hotel (user_id, hotel_code, isdefault) VALUES ('admin', 'H0001', '1');
INSERT INTO t_h_role (role_code, role_name, hotel_code, creater, is_link_role) VALUES ('R0001', '管理员', 'H0001', 'admin', 0);
INSERT INTO t_h_user_role (user_id, role_code, hotel_code, creater, is_link_role) VALUES ('admin', 'R0001', 'H0001', 'admin', 0);
INSERT INTO t_h_permission (perm_code, perm_name, hotel_code) VALUES
  ('M_YHGL', '用户管理', 'H0001'), ('M_QT', '前台接待', 'H0001'), ('M_KFGL', '客房管理', 'H0001'),
  ('M_BB', '报表中心', 'H0001'), ('M_CK', '仓库管理', 'H0001'), ('M_HY', '会员管理', 'H0001');
INSERT INTO t_h_role_perm (role_code, perm_code, user_id, hotel_code, creater, is_link_role)
SELECT 'R0001', perm_code, 'admin', 'H0001', 'admin', 0 FROM t_h_permission;
-- the permissions the client checks (Common.Constants), per tab of the rights window (the tab's name as remark):
-- the tab's row at the top (parent code 0) and the codes checked under it (parent code the tab's row)
INSERT INTO t_h_role_perm (role_code, perm_code, perm_name, parent_code, user_id, hotel_code, creater, is_link_role, remark)
SELECT 'R0001', c, n, IF(LENGTH(c) = 4, '0', LEFT(c, 4)), 'admin', 'H0001', 'admin', 0, IF(c LIKE 'TSQX%', '特殊权限', '前台营业') FROM (
  SELECT 'QTYY' c, '前台营业' n UNION SELECT 'QTYY0010', '客人物品领取' UNION SELECT 'TSQX', '特殊权限' UNION SELECT 'TSQX0002', '编辑会员'
  UNION SELECT 'TSQX0003', '作废会员' UNION SELECT 'TSQX0004', '新增单位' UNION SELECT 'TSQX0005', '停用单位' UNION SELECT 'TSQX0006', '入住'
  UNION SELECT 'TSQX0007', '续住' UNION SELECT 'TSQX0008', '换房' UNION SELECT 'TSQX0009', '联房' UNION SELECT 'TSQX0010', '退房'
  UNION SELECT 'TSQX0011', '改房态' UNION SELECT 'TSQX0012', '房间设置' UNION SELECT 'TSQX0013', '冲调账务' UNION SELECT 'TSQX0014', '冲调消费款'
  UNION SELECT 'TSQX0015', '冲调房费' UNION SELECT 'TSQX0016', '冲调已收款' UNION SELECT 'TSQX0017', '会员充值' UNION SELECT 'TSQX0018', '迷你吧'
  UNION SELECT 'TSQX0019', '反结账' UNION SELECT 'TSQX0020', '免单' UNION SELECT 'TSQX0021', '欠款退房' UNION SELECT 'TSQX0022', '修改会员密码'
  UNION SELECT 'TSQX0023', '改价' UNION SELECT 'TSQX0024', '付押金' UNION SELECT 'TSQX0025', '付房费' UNION SELECT 'TSQX0026', '收款'
  UNION SELECT 'TSQX0027', '退款' UNION SELECT 'TSQX0028', '挂账' UNION SELECT 'TSQX0029', '开发票' UNION SELECT 'TSQX0030', '会员卡负充值'
  UNION SELECT 'TSQX0031', '补发门卡' UNION SELECT 'TSQX0032', '房费折扣' UNION SELECT 'TSQX0033', '取消结账'
  UNION SELECT 'TSQX0035', '撤销会员卡消费' UNION SELECT 'TSQX0050', '删除发票' UNION SELECT 'TSQX0051', '预订制卡'
  UNION SELECT 'TSQX0052', '免费入住' UNION SELECT 'TSQX0053', '取消自动计费' UNION SELECT 'TSQX0054', '撤销账套结账') codes;

INSERT INTO t_h_sys_constant (code, name, type, first_value, second_value, hotel_code, can_mod) VALUES
  ('T_HTIME', '退房时间', 'XT', '12:00', '18:00', 'H0001', 1),
  ('M_YHGL', '用户管理', 'XT', '1', NULL, 'H0001', 1),
  ('Y-YH', '优惠', 'YH', '1', NULL, 'H0001', 1),
  ('P-TYPE', '打印方式', 'XT', '0', NULL, 'H0001', 1),
  ('P-KNOW', '打印提示', 'XT', '0', NULL, 'H0001', 1),
  ('C_MS', '结账模式', 'XT', '0', NULL, 'H0001', 1),
  ('M_HYCX', '会员查询模糊控制', 'XT', '0', NULL, 'H0001', 1),
  ('C_XZRZ', '同一证件限住一间房', 'XT', '0', NULL, 'H0001', 1),
  ('C-LCRZ', '凌晨入住时间', 'XT', '06:00', NULL, 'H0001', 1),
  ('QJ-CY', '余额警告值', '0', '100', NULL, 'H0001', 1);
-- read by code: the reservation tab and its job (客房预订自动取消, 1 cancels overdue reservations), the print switches of 085 CommonPrint
-- (P-RZ, P-ZD, P-YJ, P-YD, P-RKD, P-HF: 0 no, 1 print, 2 ask; P-YL: 1 preview; C_SYY: 1 original template; the deposit slip's P_DISPLAYFJ, P_DISPLAYID: 1 masks),
-- the hour the occupied-to-dirty job runs at (ZKZZ)
INSERT INTO t_h_sys_constant (code, name, type, first_value, second_value, hotel_code, can_mod) VALUES
  ('C_YDQX', '客房预订自动取消', 'XT', '0', NULL, 'H0001', 1),
  ('C_SYY', '试用天数规则提示', 'XT', '0', NULL, 'H0001', 1),
  ('P-RZ', '入住单', 'XT', '1', NULL, 'H0001', 1),
  ('P-ZD', '租金单', 'XT', '1', NULL, 'H0001', 1),
  ('P-YJ', '押金单', 'XT', '1', NULL, 'H0001', 1),
  ('P-YL', '打印预览', 'XT', '1', NULL, 'H0001', 1),
  ('P-YD', '预订单', 'XT', '1', NULL, 'H0001', 1),
  ('P-RKD', '入库单', 'XT', '1', NULL, 'H0001', 1),
  ('P-HF', '换房单', 'XT', '1', NULL, 'H0001', 1),
  ('P_DISPLAYFJ', '打印押解单显示房价', 'XT', '0', NULL, 'H0001', 1),
  ('P_DISPLAYID', '打印押解单显示类型', 'XT', '0', NULL, 'H0001', 1),
  ('ZKZZ', '在住房转脏房时间', 'XT', '01:00', NULL, 'H0001', 1);
-- the room-state board's filters (RoomStateViewModel: type 2 in this order, each filtering by its second value)
INSERT INTO t_h_sys_constant (code, name, type, first_value, second_value, hotel_code, can_mod) VALUES
  (NULL, '全部', '2', NULL, 'ALL', 'H0001', 1), (NULL, '空房', '2', NULL, 'VC', 'H0001', 1),
  (NULL, '住人', '2', NULL, 'OC', 'H0001', 1), (NULL, '维修', '2', NULL, 'OO', 'H0001', 1);
-- the intermediaries' categories (中介类别, type MEDI: the intermediary list filters by them, 全部 for all; the intermediary window
-- offers the others, shown by first value; the intermediary picker names each intermediary's category)
INSERT INTO t_h_sys_constant (code, name, type, first_value, second_value, hotel_code, can_mod) VALUES
  ('MEDI-ALL', '全部', 'MEDI', '全部', NULL, 'H0001', 1), ('MEDI-WLZJ', '网络中介', 'MEDI', '网络中介', NULL, 'H0001', 1),
  ('MEDI-LXS', '旅行社', 'MEDI', '旅行社', NULL, 'H0001', 1), ('MEDI-BDZJ', '本地中介', 'MEDI', '本地中介', NULL, 'H0001', 1);
-- the chain's global parameters (GlobalSettingVm: isLink = 1, shown as check boxes)
UPDATE t_h_sys_constant SET isLink = 1, control_type = '0', parent_tab = '1' WHERE code IN ('M_YHGL', 'M_HYCX');

INSERT INTO t_h_serial (serial_code, serial_factor, hotel_code)
SELECT c, 0, 'H0001' FROM (SELECT 'BC' c UNION SELECT 'CKD' UNION SELECT 'CZRELA' UNION SELECT 'DDGX' UNION SELECT 'DJ'
  UNION SELECT 'DWJZD' UNION SELECT 'DWYSKD' UNION SELECT 'EVENT' UNION SELECT 'EVRULE' UNION SELECT 'HBM' UNION SELECT 'HFD'
  UNION SELECT 'HJS' UNION SELECT 'HSTAND' UNION SELECT 'HYA' UNION SELECT 'HYCZD' UNION SELECT 'HYDJD' UNION SELECT 'HZW'
  UNION SELECT 'JFDHLPD' UNION SELECT 'JOB' UNION SELECT 'MEDI' UNION SELECT 'MXZD' UNION SELECT 'QCID' UNION SELECT 'RFJ'
  UNION SELECT 'RFX' UNION SELECT 'RKD' UNION SELECT 'RLD' UNION SELECT 'RZD' UNION SELECT 'UDDH' UNION SELECT 'UGUEST'
  UNION SELECT 'UHYLX' UNION SELECT 'UNIT' UNION SELECT 'UZLWP' UNION SELECT 'WCK' UNION SELECT 'WCKD' UNION SELECT 'WDP'
  UNION SELECT 'WDW' UNION SELECT 'WFL' UNION SELECT 'WGYS' UNION SELECT 'WHP' UNION SELECT 'WPD' UNION SELECT 'WRKD'
  UNION SELECT 'YD' UNION SELECT 'YDD' UNION SELECT 'YDJD' UNION SELECT 'YDPCH' UNION SELECT 'YDPF' UNION SELECT 'YJ'
  UNION SELECT 'YJD' UNION SELECT 'ZCQ' UNION SELECT 'ZHH' UNION SELECT 'ZJJZD' UNION SELECT 'ZJYSKD' UNION SELECT 'ZT') codes;
-- the reservation batch number counts per day: yyyyMMdd and a three-digit sequence (UpdateorAddUReserve_new)
UPDATE t_h_serial SET serial_factor = 20000101001 WHERE serial_code = 'YDPCH';
-- payment-method codes (UpdateorAddHSettlement)
INSERT INTO t_h_serial (serial_code, serial_factor, hotel_code) VALUES ('UZFFS', 0, 'H0001');

-- the business types that unit and intermediary postings carry (SelectUnitAccount names them from here)
INSERT INTO t_h_settlement (code, name, parent_code, hotel_code, system_default) VALUES
  ('YW-JS-GZ-DW', '挂账-单位', 'YW-JS-GZ', 'H0001', '0'), ('YW-JS-GZ-ZJ', '挂账-中介', 'YW-JS-GZ', 'H0001', '0');
INSERT INTO t_u_pay_method (pay_code, pay_name, hotel_code) VALUES
  ('YW-JS-SK-XJ', '现金', 'H0001'), ('YW-JS-SK-YHK', '银行卡', 'H0001'), ('YW-JS-SK-ZP', '支票', 'H0001');
-- the default 公付 template a team check-in needs, and the default member type (system_default '0') whose prices a walk-in gets
INSERT INTO t_u_male_model (hotelcode, code, name) VALUES ('H0001', 'GF01', '默认公付模板');
INSERT INTO t_u_member_type (type_code, type_name, hotel_code, checkin_standard, system_default)
VALUES ('UHYLX150114000001', '散客', 'H0001', 'HSTAND150117000001', '0');
-- the SMS templets by the ids CreateSmsQueue asks for (1 new member … 12 reservation), off until the hotel gives one a content and turns it on
INSERT INTO t_s_templet (id, hotel_code, is_send) VALUES
  (1, 'H0001', 0), (2, 'H0001', 0), (3, 'H0001', 0), (4, 'H0001', 0), (5, 'H0001', 0), (6, 'H0001', 0),
  (7, 'H0001', 0), (8, 'H0001', 0), (9, 'H0001', 0), (11, 'H0001', 0), (12, 'H0001', 0);

-- nightly room fee (auto charging): each day runs to 12:00 the next day (out_room_model 1), the next day is charged at 18:00 (full_model 1)
INSERT INTO t_h_standard (standard_code, standard_name, hotel_code, charge_way, is_top_flag, start_time, out_time, out_room_model, full_model, full_time, creater)
VALUES ('HSTAND150117000001', '标准', 'H0001', '0', 1, 6, '2000-01-01 12:00:00', '1', '1', '2000-01-01 18:00:00', 'admin');
INSERT INTO t_r_room_type (room_type_code, room_type_title, hotel_code, market_price, individual_price, members_price,
  agreement_price, mediation_price, hours_price, first_deposit, room_num, publish)
VALUES ('RT01', '标准间', 'H0001', 298, 268, 238, 228, 248, 98, 100, 3, '1');
INSERT INTO t_r_building (code, title, hotel_code, parent_code) VALUES ('B01', '主楼', 'H0001', '0'), ('F03', '3层', 'H0001', 'B01');
INSERT INTO t_r_room (room_code, room_no, room_type_code, building, floor, hotel_code, room_state_code, publish, interface_code,
  door_lock_build, door_lock_floor, door_lock_num, create_time, creater)
VALUES ('RM301', '301', 'RT01', 'B01', 'F03', 'H0001', 'VC', '1', 'LockT307rc71', '1', '3', '301', NOW(), 'admin'),
       ('RM302', '302', 'RT01', 'B01', 'F03', 'H0001', 'VC', '1', 'LockT307rc71', '1', '3', '302', NOW(), 'admin'),
       ('RM303', '303', 'RT01', 'B01', 'F03', 'H0001', 'VC', '1', 'LockT307rc71', '1', '3', '303', NOW(), 'admin');

-- the payment kinds of the pay methods above as settlement items (the reversal report names a reversed payment from here), and the
-- member-card payment, deposits, refunds, reservation deposits (named as PayReservationVM names them), cheque and voucher that the front
-- desk's windows (collection, deposit, refund, other) name their lines from
INSERT INTO t_h_settlement (code, name, parent_code, hotel_code, system_default) VALUES
  ('YW-JS-SK-XJ', '现金', 'YW-JS-SK', 'H0001', '0'), ('YW-JS-SK-YHK', '银行卡', 'YW-JS-SK', 'H0001', '0'), ('YW-JS-SK-ZP', '支票', 'YW-JS-SK', 'H0001', '0'),
  ('YW-JS-SK-HYK', '会员卡', 'YW-JS-SK', 'H0001', '0'), ('YW-JS-SK-JFZF', '积分支付', 'YW-JS-SK', 'H0001', '0'),
  ('YW-JS-YJ-XJ', '现金押金', 'YW-JS-YJ', 'H0001', '0'), ('YW-JS-YJ-YHK', '银行卡押金', 'YW-JS-YJ', 'H0001', '0'),
  ('YW-JS-YJ-YSQ', '预授权', 'YW-JS-YJ', 'H0001', '0'), ('YW-JS-YJ-HYDB', '会员担保', 'YW-JS-YJ', 'H0001', '0'),
  ('YW-JS-TK-XJ', '现金退款', 'YW-JS-TK', 'H0001', '0'), ('YW-JS-TK-YHK', '银行卡退款', 'YW-JS-TK', 'H0001', '0'),
  ('YW-JS-DJ-XJ', '现金订金', 'YW-JS-DJ', 'H0001', '0'), ('YW-JS-DJ-YHK', '银行卡订金', 'YW-JS-DJ', 'H0001', '0'),
  ('YW-JS-DJ-YSQ', '预授权订金', 'YW-JS-DJ', 'H0001', '0'),
  ('YW-JS-ZP', '支票', 'YW-JS', 'H0001', '0'), ('YW-JS-DJJ', '代金券', 'YW-JS', 'H0001', '0');
-- the business items that postings carry, under their parent business (names as 012 Common gives them): room fees and consumption
-- (the item pickers list the children of YW-SR-FF / YW-SR-XF; a reversed line, in part or in full, keeps its own type), unit settlement,
-- unit prepayment and member recharge (the reversal report and SelectUnitAccount name each posting from here)
INSERT INTO t_h_settlement (code, name, parent_code, hotel_code, system_default) VALUES
  ('YW-SR-FF-QRZ', '全日租', 'YW-SR-FF', 'H0001', '0'), ('YW-SR-FF-BRZ', '半日租', 'YW-SR-FF', 'H0001', '0'),
  ('YW-SR-FF-ZD', '钟点房费', 'YW-SR-FF', 'H0001', '0'), ('YW-SR-FF-FFZK', '房费折扣', 'YW-SR-FF', 'H0001', '0'),
  ('YW-SR-FF-JCF', '加床费', 'YW-SR-FF', 'H0001', '0'), ('YW-SR-FF-NOSHOW', 'NoShow房费', 'YW-SR-FF', 'H0001', '0'),
  ('YW-SR-XF-KFB', '客房部消费', 'YW-SR-XF', 'H0001', '0'), ('YW-SR-XF-PC', '赔偿', 'YW-SR-XF', 'H0001', '0'),
  ('YW-SR-XF-HY', '会议', 'YW-SR-XF', 'H0001', '0'), ('YW-SR-XF-DH', '电话', 'YW-SR-XF', 'H0001', '0'),
  ('YW-SR-XF-CY', '餐饮', 'YW-SR-XF', 'H0001', '0'), ('YW-SR-XF-KL', '康乐', 'YW-SR-XF', 'H0001', '0'),
  ('YW-SR-XF-QT', '其他消费', 'YW-SR-XF', 'H0001', '0'),
  ('YW-DWJS-SK-XJ', '单位结算-现金', 'YW-DWJS-SK', 'H0001', '0'), ('YW-DWJS-SK-YHK', '单位结算-银行卡', 'YW-DWJS-SK', 'H0001', '0'),
  ('YW-DWJS-SK-AliPay', '支付宝收款', 'YW-DWJS-SK', 'H0001', '0'), ('YW-DWJS-SK-WeChatPay', '微信收款', 'YW-DWJS-SK', 'H0001', '0'),
  ('YW-DWJS-MD', '单位结算-免单', 'YW-DWJS', 'H0001', '0'), ('YW-DWJS-ZP', '单位结算-支票', 'YW-DWJS', 'H0001', '0'),
  ('YW-DWJS-YSK', '单位结算-预收款', 'YW-DWJS', 'H0001', '0'), ('YW-DWJS-FY', '中介返佣', 'YW-DWJS', 'H0001', '0'),
  ('YW-DWJS-ZFYJ', '单位结算-佣金', 'YW-DWJS', 'H0001', '0'), ('YW-DWJS-HYK', '单位结算-会员卡', 'YW-DWJS', 'H0001', '0'),
  ('YW-DWJS-TK-XJ', '现金退款', 'YW-DWJS-TK', 'H0001', '0'), ('YW-DWJS-TK-YHK', '银行卡退款', 'YW-DWJS-TK', 'H0001', '0'),
  ('YW-DWJS-TK-AliPay', '支付宝退款', 'YW-DWJS-TK', 'H0001', '0'), ('YW-DWJS-TK-WeChatPay', '微信退款', 'YW-DWJS-TK', 'H0001', '0'),
  ('YW-DWYSK-XJ', '预收款-现金', 'YW-DWYSK', 'H0001', '0'), ('YW-DWYSK-YHK', '预收款-银行卡', 'YW-DWYSK', 'H0001', '0'),
  ('YW-DWYSK-ZP', '预收款-支票', 'YW-DWYSK', 'H0001', '0'),
  ('YW-CZ-SR-XJ', '现金充值', 'YW-CZ-SR', 'H0001', '0'), ('YW-CZ-SR-YHK', '银行卡充值', 'YW-CZ-SR', 'H0001', '0'),
  ('YW-CZ-SR-ZS', '充值赠送', 'YW-CZ-SR', 'H0001', '0');
