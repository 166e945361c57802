-- 数据初始化（第2步逐条执行，GO 分隔，HRD 换成新酒店编号）：SQL Server 写法的首次启动数据，取自 db/data.sql。
-- 酒店、连锁与操作员由向导自己写入，这里只有其余各行：操作员的酒店、角色与权限、系统参数、流水号规则、
-- 付款方式、一个入住标准、一个房型、楼栋与 301–303 三间房。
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

INSERT INTO t_h_sys_constant (code, name, type, first_value, second_value, hotel_code, can_mod) VALUES
  ('T_HTIME', N'退房时间', 'XT', '12:00', '18:00', 'HRD', 1),
  ('M_YHGL', N'用户管理', 'XT', '1', NULL, 'HRD', 1),
  ('Y-YH', N'优惠', 'YH', '1', NULL, 'HRD', 1),
  ('P-TYPE', N'打印方式', 'XT', '0', NULL, 'HRD', 1),
  ('P-KNOW', N'打印提示', 'XT', '0', NULL, 'HRD', 1),
  ('C_MS', N'结账模式', 'XT', '0', NULL, 'HRD', 1),
  ('M_HYCX', N'会员查询模糊控制', 'XT', '0', NULL, 'HRD', 1),
  ('C_XZRZ', N'同一证件限住一间房', 'XT', '0', NULL, 'HRD', 1),
  ('C-LCRZ', N'凌晨入住时间', 'XT', '06:00', NULL, 'HRD', 1)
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

INSERT INTO t_u_pay_method (pay_code, pay_name, hotel_code) VALUES
  ('YW-JS-SK-XJ', N'现金', 'HRD'), ('YW-JS-SK-YHK', N'银行卡', 'HRD'), ('YW-JS-SK-ZP', N'支票', 'HRD')
GO

-- nightly room fee (auto charging): each day runs to 12:00 the next day (out_room_model 1), the next day is charged at 18:00 (full_model 1)
INSERT INTO t_h_standard (standard_code, standard_name, hotel_code, charge_way, is_top_flag, start_time, out_time, out_room_model, full_model, full_time, creater)
VALUES ('HSTAND150117000001', N'标准', 'HRD', '0', 1, 6, '2000-01-01 12:00:00', '1', '1', '2000-01-01 18:00:00', 'admin')
GO

INSERT INTO t_r_room_type (room_type_code, room_type_title, hotel_code, market_price, individual_price, members_price,
  agreement_price, mediation_price, hours_price, first_deposit, room_num, publish)
VALUES ('RT01', N'标准间', 'HRD', 298, 268, 238, 228, 248, 98, 100, 3, '1')
GO

INSERT INTO t_r_building (code, title, hotel_code, parent_code) VALUES ('B01', N'主楼', 'HRD', NULL), ('F03', N'3层', 'HRD', 'B01')
GO

INSERT INTO t_r_room (room_code, room_no, room_type_code, building, floor, hotel_code, room_state_code, publish, interface_code,
  door_lock_build, door_lock_floor, door_lock_num, create_time, creater)
VALUES ('RM301', '301', 'RT01', 'B01', 'F03', 'HRD', 'VC', '1', 'LockT307rc71', '1', '3', '301', GETDATE(), 'admin'),
       ('RM302', '302', 'RT01', 'B01', 'F03', 'HRD', 'VC', '1', 'LockT307rc71', '1', '3', '302', GETDATE(), 'admin'),
       ('RM303', '303', 'RT01', 'B01', 'F03', 'HRD', 'VC', '1', 'LockT307rc71', '1', '3', '303', GETDATE(), 'admin')
GO
