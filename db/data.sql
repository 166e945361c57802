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

INSERT INTO t_h_sys_constant (code, name, type, first_value, second_value, hotel_code, can_mod) VALUES
  ('T_HTIME', '退房时间', 'XT', '12:00', '18:00', 'H0001', 1),
  ('M_YHGL', '用户管理', 'XT', '1', NULL, 'H0001', 1),
  ('Y-YH', '优惠', 'YH', '1', NULL, 'H0001', 1),
  ('P-TYPE', '打印方式', 'XT', '0', NULL, 'H0001', 1),
  ('P-KNOW', '打印提示', 'XT', '0', NULL, 'H0001', 1),
  ('C_MS', '结账模式', 'XT', '0', NULL, 'H0001', 1),
  ('M_HYCX', '会员查询模糊控制', 'XT', '0', NULL, 'H0001', 1),
  ('C_XZRZ', '同一证件限住一间房', 'XT', '0', NULL, 'H0001', 1),
  ('C-LCRZ', '凌晨入住时间', 'XT', '06:00', NULL, 'H0001', 1);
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

-- nightly room fee (auto charging): each day runs to 12:00 the next day (out_room_model 1), the next day is charged at 18:00 (full_model 1)
INSERT INTO t_h_standard (standard_code, standard_name, hotel_code, charge_way, is_top_flag, start_time, out_time, out_room_model, full_model, full_time, creater)
VALUES ('HSTAND150117000001', '标准', 'H0001', '0', 1, 6, '2000-01-01 12:00:00', '1', '1', '2000-01-01 18:00:00', 'admin');
INSERT INTO t_r_room_type (room_type_code, room_type_title, hotel_code, market_price, individual_price, members_price,
  agreement_price, mediation_price, hours_price, first_deposit, room_num, publish)
VALUES ('RT01', '标准间', 'H0001', 298, 268, 238, 228, 248, 98, 100, 3, '1');
INSERT INTO t_r_building (code, title, hotel_code, parent_code) VALUES ('B01', '主楼', 'H0001', NULL), ('F03', '3层', 'H0001', 'B01');
INSERT INTO t_r_room (room_code, room_no, room_type_code, building, floor, hotel_code, room_state_code, publish, interface_code,
  door_lock_build, door_lock_floor, door_lock_num, create_time, creater)
VALUES ('RM301', '301', 'RT01', 'B01', 'F03', 'H0001', 'VC', '1', 'LockT307rc71', '1', '3', '301', NOW(), 'admin'),
       ('RM302', '302', 'RT01', 'B01', 'F03', 'H0001', 'VC', '1', 'LockT307rc71', '1', '3', '302', NOW(), 'admin'),
       ('RM303', '303', 'RT01', 'B01', 'F03', 'H0001', 'VC', '1', 'LockT307rc71', '1', '3', '303', NOW(), 'admin');
