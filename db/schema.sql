CREATE TABLE IF NOT EXISTS `t_jk_guest` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `address` text NULL,
  `guestid` text NULL,
  `idcode` text NULL,
  `ltime` text NULL,
  `name` text NULL,
  `ok` text NULL,
  `photo` longblob NULL,
  `roomid` text NULL,
  `sex` text NULL,
  `status` text NULL
);
CREATE TABLE IF NOT EXISTS `t_jk_guest_out` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `etime` text NULL,
  `guestid` text NULL,
  `ok` text NULL,
  `roomid` text NULL
);
CREATE TABLE IF NOT EXISTS `t_guest_info` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `address` text NULL,
  `birth_day` datetime NULL,
  `city` text NULL,
  `credentials` text NULL,
  `credentials_no` text NULL,
  `name` text NULL,
  `nation` text NULL,
  `photo_len` int NULL,
  `rin_time` datetime NULL,
  `room_no` text NULL,
  `rout_time` datetime NULL,
  `sex` text NULL,
  `sourceid` text NULL
);
CREATE TABLE IF NOT EXISTS `t_guest_info_log` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_h_account_book` (
  `account_book_code` text NULL,
  `account_book_name` text NULL,
  `archives_no` text NULL,
  `check_money` float NULL,
  `create_time` datetime NULL,
  `creater` text NULL,
  `custome_type` int NULL,
  `gua_moeny` float NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `settle_men` text NULL,
  `settle_time` datetime NULL,
  `state` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_accounts` (
  `acc_attr` text NULL,
  `accounts_receivable` float NULL,
  `archives_no` text NULL,
  `business_detail` text NULL,
  `business_detaillike` text NULL,
  `business_type` text NULL,
  `business_type_like` text NULL,
  `by_time` text NULL,
  `categorie` text NULL,
  `class_no` text NULL,
  `consume_time` datetime NULL,
  `consume_time2` datetime NULL,
  `create_time` datetime NULL,
  `creater` text NULL,
  `custom_acc_no` text NULL,
  `flag` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `income_amount` float NULL,
  `info` text NULL,
  `is_auto` text NULL,
  `model` text NULL,
  `money` float NULL,
  `name` text NULL,
  `no` text NULL,
  `no_for_team` text NULL,
  `num` int NULL,
  `page` text NULL,
  `payment_method` text NULL,
  `received` text NULL,
  `red` int NULL,
  `rela_code` text NULL,
  `related_order_no` text NULL,
  `remark` text NULL,
  `rich_id` bigint NULL,
  `room_code` text NULL,
  `room_night_no` float NULL,
  `room_no` text NULL,
  `serial_no` text NULL,
  `source` text NULL,
  `voucher_no` text NULL,
  `warehousecode` text NULL,
  `where_goods_title_spell` text NULL,
  `where_in_no` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_bank_account` (
  `account_name` text NULL,
  `account_no` text NULL,
  `bank` text NULL,
  `bank_code` text NULL,
  `creater` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `is_cash_account` smallint NULL,
  `remark` text NULL,
  `state` smallint NULL
);
CREATE TABLE IF NOT EXISTS `t_h_bill_no_maintenance` (
  `hotel_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_bill_related` (
  `billno` text NULL,
  `hotel_code` text NULL,
  `relatedcode` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_blob` (
  `big_blob` longblob NULL,
  `create_time` datetime NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_h_business` (
  `ali_pay` float NULL,
  `all_room_total` float NULL,
  `available_room_total` float NULL,
  `bathroom_fee` float NULL,
  `business_date` datetime NULL,
  `business_end_datetime` datetime NULL,
  `business_start_datetime` datetime NULL,
  `catering_fee` float NULL,
  `commission` float NULL,
  `damages_fee` float NULL,
  `discount_room_fee` float NULL,
  `extra_room_fee` float NULL,
  `full_room_fee` float NULL,
  `half_room_fee` float NULL,
  `hotel_code` text NULL,
  `hour_room_fee` float NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `meeting_fee` float NULL,
  `member_card` float NULL,
  `member_cash` float NULL,
  `member_count` float NULL,
  `member_present` float NULL,
  `minbar_fee` float NULL,
  `others_fee` float NULL,
  `private_room_total` float NULL,
  `receivable_recovery_advance` float NULL,
  `receivable_recovery_ali` float NULL,
  `receivable_recovery_card` float NULL,
  `receivable_recovery_cash` float NULL,
  `receivable_recovery_cheque` float NULL,
  `receivable_recovery_we_chat` float NULL,
  `receivable_recovery_zdy` float NULL,
  `repair_room_total` float NULL,
  `rich_fee` float NULL,
  `stage_card` float NULL,
  `stage_cash` float NULL,
  `stage_cheque` float NULL,
  `stage_free` float NULL,
  `stage_ledge` float NULL,
  `stage_member_card` float NULL,
  `stage_old_balance` float NULL,
  `stage_others` float NULL,
  `stage_voucher` float NULL,
  `team_room_total` float NULL,
  `tel_fee` float NULL,
  `third_consume` float NULL,
  `turn_receivables_medi` float NULL,
  `turn_receivables_unit` float NULL,
  `unit_medi_card` float NULL,
  `unit_medi_cash` float NULL,
  `unit_medi_cheque` float NULL,
  `we_chat_pay` float NULL
);
CREATE TABLE IF NOT EXISTS `t_h_business_remark` (
  `busi_type` text NULL,
  `content` text NULL,
  `hotel_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_checkin_analysis_by_guest` (
  `business_date` datetime NULL,
  `business_end_datetime` datetime NULL,
  `business_start_datetime` datetime NULL,
  `day_average_price` float NULL,
  `day_nights` float NULL,
  `day_rent_rate` float NULL,
  `day_revenues` float NULL,
  `day_room_num` float NULL,
  `guest_source` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `month_average_price` float NULL,
  `month_nights` float NULL,
  `month_rent_rate` float NULL,
  `month_revenues` float NULL,
  `month_room_num` float NULL
);
CREATE TABLE IF NOT EXISTS `t_h_checkin_analysis_by_roomtype` (
  `business_begintime` datetime NULL,
  `business_date` datetime NULL,
  `business_endtime` datetime NULL,
  `day_ave_price` float NULL,
  `day_in_num` float NULL,
  `day_rent_rate` float NULL,
  `day_revenues` float NULL,
  `day_room_num` float NULL,
  `hotel_code` text NULL,
  `month_ave_price` float NULL,
  `month_in_num` float NULL,
  `month_rent_rate` float NULL,
  `month_revenues` float NULL,
  `month_room_num` float NULL,
  `room_type_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_checkin_analysis_by_standand` (
  `business_date` datetime NULL,
  `business_end_datetime` datetime NULL,
  `business_start_datetime` datetime NULL,
  `checkin_standand` text NULL,
  `day_average_price` float NULL,
  `day_nights` float NULL,
  `day_rent_rate` float NULL,
  `day_revenues` float NULL,
  `day_room_num` float NULL,
  `hotel_code` text NULL,
  `month_average_price` float NULL,
  `month_nights` float NULL,
  `month_rent_rate` float NULL,
  `month_revenues` float NULL,
  `month_room_num` float NULL
);
CREATE TABLE IF NOT EXISTS `t_h_credit_settle_record` (
  `check_out` datetime NULL,
  `flag` int NULL,
  `hotel_code` text NULL,
  `order_no` text NULL,
  `other_fee` bigint NULL,
  `other_fee_detail` text NULL,
  `room_no` text NULL,
  `tid` bigint NULL,
  `total_room_fee` bigint NULL
);
CREATE TABLE IF NOT EXISTS `t_h_dept` (
  `dept_code` text NULL,
  `dept_name` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `is_group_dept` int NULL,
  `parent_id` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_empl` (
  `creater` text NULL,
  `empl_code` text NULL,
  `empl_name` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_h_event_main` (
  `create_time` datetime NULL,
  `creater` text NULL,
  `end_date` datetime NULL,
  `event_code` text NULL,
  `event_name` text NULL,
  `event_type` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `is_enable` int NULL,
  `last_mod_person` text NULL,
  `last_mod_time` datetime NULL,
  `start_date` datetime NULL,
  `valid_days` smallint NULL
);
CREATE TABLE IF NOT EXISTS `t_h_event_main_by_room_type` (
  `archives_no` text NULL,
  `market_type` text NULL,
  `room_type_code` text NULL,
  `standard_type` smallint NULL,
  `target_type` int NULL
);
CREATE TABLE IF NOT EXISTS `t_h_event_point_exch_room` (
  `check_in_type` smallint NULL,
  `event_code` text NULL,
  `event_rule_code` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `need_points` int NULL,
  `room_type_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_event_point_exch_room_log` (
  `acc_no` text NULL,
  `check_in_type` smallint NULL,
  `day_num` smallint NULL,
  `event_code` text NULL,
  `event_name` text NULL,
  `exch_room_num` smallint NULL,
  `exch_time` datetime NULL,
  `hotel_code` text NULL,
  `hotel_name` text NULL,
  `in_time` datetime NULL,
  `operator` text NULL,
  `room_type_code` text NULL,
  `room_type_title` text NULL,
  `use_points` int NULL,
  `vip_name` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_event_room_price` (
  `check_in_type` smallint NULL,
  `event_code` text NULL,
  `event_pattern` int NULL,
  `event_rule_code` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `room_type_code` text NULL,
  `value` float NULL
);
CREATE TABLE IF NOT EXISTS `t_h_event_target` (
  `event_code` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `target_code` text NULL,
  `target_type` int NULL
);
CREATE TABLE IF NOT EXISTS `t_h_guestcontrol` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_h_hotel` (
  `address` text NULL,
  `barcode_logo` longblob NULL,
  `client_num` int NULL,
  `create_time` datetime NULL,
  `fax` text NULL,
  `hotel_code` text NULL,
  `hotel_logo` longblob NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `link_code` text NULL,
  `linkman` text NULL,
  `name` text NULL,
  `qlyhotelcode` text NULL,
  `regcode` text NULL,
  `remark` text NULL,
  `reserve_tel` text NULL,
  `service_date` datetime NULL,
  `sms_sign` text NULL,
  `tel` text NULL,
  `use_date` datetime NULL,
  `version` text NULL,
  `version_type` text NULL,
  `web_addr` text NULL,
  `zhhotelcode` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_invoice_records` (
  `consume_amount` float NULL,
  `guest_name` text NULL,
  `hotel_code` text NULL,
  `invoice_amount` float NULL,
  `invoice_datetime` datetime NULL,
  `invoice_no` text NULL,
  `invoice_operator` text NULL,
  `invoice_remark` text NULL,
  `invoice_tax` float NULL,
  `invoice_type` text NULL,
  `order_no` text NULL,
  `rela_code` text NULL,
  `room_no` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_link` (
  `hotel_num` int NULL,
  `islink` int NULL,
  `link_code` text NULL,
  `link_name` text NULL,
  `server_due_time` datetime NULL,
  `station_num` int NULL,
  `use_due_time` datetime NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_h_log` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_h_message` (
  `action_string` text NULL,
  `create_time` datetime NULL,
  `creater` text NULL,
  `handle_time` datetime NULL,
  `handler` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `modules_flag` int NULL,
  `msg_body` text NULL,
  `msg_id` text NULL,
  `msg_state` int NULL,
  `msg_type` int NULL,
  `receive_time` datetime NULL,
  `send_time` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_h_module_const` (
  `hotel_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_obj_blob` (
  `attr` text NULL,
  `blob_id` bigint NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `object_id` bigint NULL,
  `table_name` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_operation` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_h_permission` (
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `perm_code` text NULL,
  `perm_name` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_print_history` (
  `billno` text NULL,
  `billtype` text NULL,
  `hotel_code` text NULL,
  `print_time` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_h_role` (
  `creater` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `is_link_role` smallint NULL,
  `role_code` text NULL,
  `role_name` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_role_perm` (
  `creater` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `is_link_role` smallint NULL,
  `parent_code` text NULL,
  `perm_code` text NULL,
  `perm_name` text NULL,
  `remark` text NULL,
  `role_code` text NULL,
  `user_id` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_serial` (
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `serial_code` text NULL,
  `serial_factor` bigint NULL
);
CREATE TABLE IF NOT EXISTS `t_h_settlement` (
  `code` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `ischarge` smallint NULL,
  `isjf` smallint NULL,
  `isrefund` smallint NULL,
  `name` text NULL,
  `parent` text NULL,
  `parent_code` text NULL,
  `system_default` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_shift` (
  `acc_ali_pay` float NULL,
  `acc_bank_coll` float NULL,
  `acc_bank_out` float NULL,
  `acc_bank_sum` float NULL,
  `acc_bed` float NULL,
  `acc_cash_coll` float NULL,
  `acc_cash_out` float NULL,
  `acc_cash_sum` float NULL,
  `acc_check` float NULL,
  `acc_compensation` float NULL,
  `acc_consump_other` float NULL,
  `acc_cy` float NULL,
  `acc_discount` float NULL,
  `acc_free` float NULL,
  `acc_full` float NULL,
  `acc_group` float NULL,
  `acc_gua_sum` float NULL,
  `acc_half` float NULL,
  `acc_hour` float NULL,
  `acc_kl` float NULL,
  `acc_medi` float NULL,
  `acc_meet` float NULL,
  `acc_member` float NULL,
  `acc_member_pay` float NULL,
  `acc_other` float NULL,
  `acc_paid` float NULL,
  `acc_phone` float NULL,
  `acc_room_sum` float NULL,
  `acc_securities` float NULL,
  `acc_shop` float NULL,
  `acc_shop_sum` float NULL,
  `acc_third_party` float NULL,
  `acc_unit` float NULL,
  `acc_wxin_pay` float NULL,
  `cash_ali_pay` float NULL,
  `cash_bank_coll` float NULL,
  `cash_bank_out` float NULL,
  `cash_bank_sum` float NULL,
  `cash_bed` float NULL,
  `cash_cash_coll` float NULL,
  `cash_cash_out` float NULL,
  `cash_cash_sum` float NULL,
  `cash_check` float NULL,
  `cash_compensation` float NULL,
  `cash_consump_other` float NULL,
  `cash_cy` float NULL,
  `cash_discount` float NULL,
  `cash_free` float NULL,
  `cash_full` float NULL,
  `cash_group` float NULL,
  `cash_gua_sum` float NULL,
  `cash_half` float NULL,
  `cash_hour` float NULL,
  `cash_kl` float NULL,
  `cash_medi` float NULL,
  `cash_meet` float NULL,
  `cash_member` float NULL,
  `cash_member_pay` float NULL,
  `cash_other` float NULL,
  `cash_paid` float NULL,
  `cash_phone` float NULL,
  `cash_room_sum` float NULL,
  `cash_securities` float NULL,
  `cash_shop` float NULL,
  `cash_shop_sum` float NULL,
  `cash_third_party` float NULL,
  `cash_unit` float NULL,
  `cash_wxin_pay` float NULL,
  `creator` text NULL,
  `endtime` datetime NULL,
  `handin_bank` float NULL,
  `handin_cash` float NULL,
  `hotelcode` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `memberpay_bank` float NULL,
  `memberpay_cash` float NULL,
  `memberpay_present` float NULL,
  `no` text NULL,
  `pre_authorization` float NULL,
  `s_nextshift_bank` float NULL,
  `s_nextshift_cash` float NULL,
  `s_onshift_bank` float NULL,
  `s_onshift_cash` float NULL,
  `s_shift_bank` float NULL,
  `s_shift_cash` float NULL,
  `starttime` datetime NULL,
  `whether` int NULL,
  `y_nextshift_bank` float NULL,
  `y_nextshift_cash` float NULL,
  `y_onshift_bank` float NULL,
  `y_onshift_cash` float NULL,
  `y_shift_bank` float NULL,
  `y_shift_cash` float NULL,
  `WhereBeginTime` datetime NULL,
  `WhereEndTime` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_h_standard` (
  `charge_way` text NULL,
  `creater` text NULL,
  `day_full_time` int NULL,
  `day_half_time` int NULL,
  `full_length` int NULL,
  `full_model` text NULL,
  `full_time` datetime NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `is_top_flag` int NULL,
  `out_room_model` text NULL,
  `out_time` datetime NULL,
  `remark` text NULL,
  `standard_code` text NULL,
  `standard_name` text NULL,
  `start_time` int NULL,
  `user_id` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_sum_business` (
  `ali_pay` float NULL,
  `all_room_total` float NULL,
  `available_room_total` float NULL,
  `bathroom_fee` float NULL,
  `catering_fee` float NULL,
  `commission` float NULL,
  `damages_fee` float NULL,
  `discount_room_fee` float NULL,
  `extra_room_fee` float NULL,
  `full_room_fee` float NULL,
  `half_room_fee` float NULL,
  `hour_room_fee` float NULL,
  `meeting_fee` float NULL,
  `member_card` float NULL,
  `member_cash` float NULL,
  `member_count` float NULL,
  `member_present` float NULL,
  `minbar_fee` float NULL,
  `others_fee` float NULL,
  `private_room_total` float NULL,
  `receivable_recovery_advance` float NULL,
  `receivable_recovery_ali` float NULL,
  `receivable_recovery_card` float NULL,
  `receivable_recovery_cash` float NULL,
  `receivable_recovery_cheque` float NULL,
  `receivable_recovery_we_chat` float NULL,
  `receivable_recovery_zdy` float NULL,
  `repair_room_total` float NULL,
  `rich_fee` float NULL,
  `stage_card` float NULL,
  `stage_cash` float NULL,
  `stage_cheque` float NULL,
  `stage_free` float NULL,
  `stage_ledge` float NULL,
  `stage_member_card` float NULL,
  `stage_old_balance` float NULL,
  `stage_others` float NULL,
  `stage_voucher` float NULL,
  `team_room_total` float NULL,
  `tel_fee` float NULL,
  `third_consume` float NULL,
  `turn_receivables_medi` float NULL,
  `turn_receivables_unit` float NULL,
  `unit_medi_card` float NULL,
  `unit_medi_cash` float NULL,
  `unit_medi_cheque` float NULL,
  `we_chat_pay` float NULL
);
CREATE TABLE IF NOT EXISTS `t_h_sys_constant` (
  `can_mod` int NULL,
  `code` text NULL,
  `consume` float NULL,
  `control_type` text NULL,
  `first_value` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `isLink` int NULL,
  `jys` float NULL,
  `name` text NULL,
  `parent_tab` text NULL,
  `roomfee` float NULL,
  `second_value` text NULL,
  `type` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_sys_hz` (
  `hotelcode` text NULL,
  `hotelcodetype` text NULL,
  `tablename` text NULL,
  `hotelcodeClomn` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_template` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_h_template_detail` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_h_unit_account` (
  `acc_attr` text NULL,
  `account_book_code` text NULL,
  `begin_date` datetime NULL,
  `business_detail` text NULL,
  `business_type` text NULL,
  `card_no` text NULL,
  `class_no` text NULL,
  `create_type` int NULL,
  `creater` text NULL,
  `credit_price` float NULL,
  `custom_acc` text NULL,
  `custom_type` smallint NULL,
  `debit_price` float NULL,
  `end_date` datetime NULL,
  `flag` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `info` text NULL,
  `is_settle` int NULL,
  `money` float NULL,
  `order_no` text NULL,
  `payment_type` text NULL,
  `receivables_type` text NULL,
  `red` smallint NULL,
  `remark` text NULL,
  `rich_id` bigint NULL,
  `settle_time` datetime NULL,
  `source` text NULL,
  `third` text NULL,
  `time` datetime NULL,
  `time_begin` datetime NULL,
  `time_end` datetime NULL,
  `voucher_no` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_updatelog` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `s_version_no` text NULL,
  `ver_sion_des_crip` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_user` (
  `allow_manual_price` smallint NULL,
  `birthday` datetime NULL,
  `create_time` datetime NULL,
  `dept_code` text NULL,
  `discount_lower_limit` float NULL,
  `empl_no` text NULL,
  `fingerprint` text NULL,
  `forbidden` int NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `ip` text NULL,
  `is_link` int NULL,
  `link_code` text NULL,
  `login_time` text NULL,
  `mobile` text NULL,
  `name` text NULL,
  `password` text NULL,
  `position_id` text NULL,
  `qly_hotel_code` text NULL,
  `qq` text NULL,
  `remark` text NULL,
  `result` text NULL,
  `salesman` int NULL,
  `session_invalid_time` bigint NULL,
  `sex` smallint NULL,
  `user_id` text NULL,
  `weixin` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_user_hotel` (
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `isdefault` int NULL,
  `user_id` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_user_role` (
  `creater` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `is_link_role` smallint NULL,
  `role_code` text NULL,
  `user_id` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_xml_updown` (
  `flag` int NULL,
  `flags` text NULL,
  `hotelcode` text NULL,
  `num` int NULL,
  `qly_hotelcode` text NULL,
  `s_xml` text NULL,
  `starttime` datetime NULL,
  `yt` text NULL
);
CREATE TABLE IF NOT EXISTS `t_h_yserver_clicent` (
  `column_c` text NULL,
  `column_s` text NULL,
  `datatype` text NULL,
  `flag` int NULL,
  `pk_c` text NULL,
  `pk_s` text NULL,
  `table_c` text NULL,
  `table_s` text NULL,
  `yt` text NULL
);
CREATE TABLE IF NOT EXISTS `t_m_accrule` (
  `accrulename` text NULL,
  `accruletype` text NULL,
  `activities_id` bigint NULL,
  `daymoney` double NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `point` float NULL
);
CREATE TABLE IF NOT EXISTS `t_m_activities` (
  `activities_name` text NULL,
  `activity_type` int NULL,
  `begin_time` datetime NULL,
  `card_typeid` bigint NULL,
  `end_time` datetime NULL,
  `flag` int NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `last_mod_time` datetime NULL,
  `operator` text NULL,
  `query_date` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_m_amountpresentrule` (
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `present_amount` int NULL,
  `present_begin` int NULL,
  `store_value_mode_id` bigint NULL
);
CREATE TABLE IF NOT EXISTS `t_m_changecardlog` (
  `changeTime` datetime NULL,
  `hotel_code` text NULL,
  `memberId` bigint NULL,
  `newCardNo` text NULL,
  `oldCardNo` text NULL,
  `operator` text NULL,
  `remark` text NULL
);
CREATE TABLE IF NOT EXISTS `t_m_pointexchangelog` (
  `hotel_code` text NULL,
  `memberId` bigint NULL,
  `cardNumber` text NULL,
  `exchangeTime` datetime NULL,
  `exchangeType` int NULL,
  `giftVoucher` text NULL,
  `money` float NULL,
  `operator` text NULL,
  `usePoint` int NULL
);
CREATE TABLE IF NOT EXISTS `t_m_pointexchangerule` (
  `activities_id` bigint NULL,
  `exchange_type` int NULL,
  `giftvoucher` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `need_point` int NULL,
  `voucher_money` float NULL
);
CREATE TABLE IF NOT EXISTS `t_m_pointlog` (
  `cardNumber` text NULL,
  `checkInTime` datetime NULL,
  `checkOutTime` datetime NULL,
  `hotel_code` text NULL,
  `memberId` bigint NULL,
  `money` float NULL,
  `operateTime` datetime NULL,
  `operator` text NULL,
  `orderNo` text NULL,
  `point` int NULL,
  `pointType` int NULL,
  `price` float NULL,
  `pricePlanCode` text NULL,
  `remark` text NULL,
  `roomNo` text NULL
);
CREATE TABLE IF NOT EXISTS `t_m_promotionlog` (
  `hotel_code` text NULL,
  `memberId` bigint NULL
);
CREATE TABLE IF NOT EXISTS `t_m_promotionrule` (
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `newtypecode` text NULL,
  `oldtypecode` text NULL,
  `operater` text NULL
);
CREATE TABLE IF NOT EXISTS `t_m_relationmemberstandard` (
  `customer_code` text NULL,
  `customer_type` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `standard_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_m_storevaluemode` (
  `activities_id` bigint NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `present_mode` int NULL,
  `ratio` int NULL
);
CREATE TABLE IF NOT EXISTS `t_member_card_consume` (
  `card_no` text NULL,
  `consume_name` text NULL,
  `consume_time` datetime NULL,
  `flag` tinyint(1) NULL,
  `hotel_name` text NULL,
  `is_be_invoice` tinyint(1) NULL,
  `member_name` text NULL,
  `member_type_code` text NULL,
  `money` float NULL,
  `order_no` text NULL,
  `project_name` text NULL,
  `red` smallint NULL,
  `room_no` text NULL
);
CREATE TABLE IF NOT EXISTS `t_member_card_sales` (
  `acc_no` text NULL,
  `card_no` text NULL,
  `card_type` text NULL,
  `checkin_standard` text NULL,
  `consume_time` datetime NULL,
  `member_name` text NULL,
  `nights` float NULL,
  `other_fee` float NULL,
  `room_fee` float NULL,
  `salesman` text NULL,
  `sell_date` datetime NULL,
  `sell_place` text NULL,
  `tel` text NULL
);
CREATE TABLE IF NOT EXISTS `t_member_cousume` (
  `bnkcard_account` double NULL,
  `card_no` text NULL,
  `cards_account` double NULL,
  `cash_account` double NULL,
  `consume_name` text NULL,
  `consume_time` datetime NULL,
  `good_consume` double NULL,
  `hotel_name` text NULL,
  `member_type_code` text NULL,
  `order_no` text NULL,
  `other_account` double NULL,
  `remark` text NULL,
  `room_consume` double NULL,
  `room_no` text NULL
);
CREATE TABLE IF NOT EXISTS `t_r_anomaly` (
  `anomalytypecode` text NULL,
  `employee` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `newprice` text NULL,
  `newpriceplan` text NULL,
  `newroom` text NULL,
  `oldprice` text NULL,
  `oldpriceplan` text NULL,
  `oldroom` text NULL,
  `roomcode` text NULL,
  `condition_begin_time` datetime NULL,
  `condition_end_time` datetime NULL,
  `createtime` datetime NULL,
  `remark` text NULL,
  `room_no` text NULL
);
CREATE TABLE IF NOT EXISTS `t_r_building` (
  `code` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `parent_code` text NULL,
  `title` text NULL,
  `isChanged` tinyint(1) NULL,
  `isDeleted` tinyint(1) NULL
);
CREATE TABLE IF NOT EXISTS `t_r_holiday_price` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `hotel_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_r_hour_room` (
  `end_time` datetime NULL,
  `full_price_time` int NULL,
  `half_price_time` int NULL,
  `hotel_code` text NULL,
  `is_top_flag` int NULL,
  `limit_logo` text NULL,
  `more_than` int NULL,
  `more_than_normal` int NULL,
  `start_time` datetime NULL,
  `time_length` int NULL,
  `z_code` text NULL,
  `z_name` text NULL,
  `breakfast_num` int NULL
);
CREATE TABLE IF NOT EXISTS `t_r_hour_room_price` (
  `add_top_money` float NULL,
  `add_unit_time_price` float NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `last_mod_time` datetime NULL,
  `price` float NULL,
  `room_code` text NULL,
  `start_price` float NULL,
  `z_code` text NULL,
  `deposit` float NULL
);
CREATE TABLE IF NOT EXISTS `t_r_repair_plan` (
  `end_time` datetime NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `is_set_dirty` int NULL,
  `remark` text NULL,
  `room_code` text NULL,
  `start_time` datetime NULL,
  `state` int NULL,
  `type` int NULL,
  `begin_op` text NULL,
  `content` text NULL,
  `end_op` text NULL,
  `not_state` int NULL,
  `room_id` int NULL,
  `where_time` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_r_room` (
  `building` text NULL,
  `card_num` int NULL,
  `create_time` datetime NULL,
  `creater` text NULL,
  `door_lock_build` text NULL,
  `door_lock_floor` text NULL,
  `door_lock_num` text NULL,
  `floor` text NULL,
  `guest_num` int NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `interface_code` text NULL,
  `last_time` datetime NULL,
  `lock_info` text NULL,
  `lock_parameterf` text NULL,
  `lock_parametero` text NULL,
  `lock_parameters` text NULL,
  `lock_parametert` text NULL,
  `lock_parameterv` text NULL,
  `lock_room` smallint NULL,
  `order_no` text NULL,
  `outside_line` text NULL,
  `publish` smallint NULL,
  `quiet` smallint NULL,
  `remark` text NULL,
  `reverse_open` smallint NULL,
  `road` smallint NULL,
  `room_code` text NULL,
  `room_no` text NULL,
  `room_service_state_code` text NULL,
  `room_state_code` text NULL,
  `room_type_code` text NULL,
  `smokeless` smallint NULL,
  `toward` text NULL,
  `window` smallint NULL,
  `room_state_inCode` text NULL,
  `tel_ext` text NULL,
  `in_room_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_r_room_state_log` (
  `change_time` datetime NULL,
  `clean_person` text NULL,
  `creater` text NULL,
  `hotel_code` text NULL,
  `is_continue_live` text NULL,
  `new_state` text NULL,
  `old_state` text NULL,
  `room_num` text NULL,
  `change_time_begin` datetime NULL,
  `change_time_end` datetime NULL,
  `new_state2` text NULL,
  `old_state1` text NULL,
  `old_state2` text NULL,
  `room_type` text NULL,
  `top_count` int NULL,
  `clean_person_id` text NULL
);
CREATE TABLE IF NOT EXISTS `t_r_room_type` (
  `agreement_price` float NULL,
  `check_in_num` int NULL,
  `first_deposit` float NULL,
  `hotel_code` text NULL,
  `hours_price` float NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `individual_price` float NULL,
  `information` text NULL,
  `market_price` float NULL,
  `mediation_price` float NULL,
  `members_price` float NULL,
  `next_deposit` float NULL,
  `over_reserve_num` int NULL,
  `publish` int NULL,
  `remark` text NULL,
  `reservation` int NULL,
  `room_num` int NULL,
  `room_type_code` text NULL,
  `room_type_title` text NULL
);
CREATE TABLE IF NOT EXISTS `t_r_special_room` (
  `charge_way` text NULL,
  `end_time` datetime NULL,
  `full_price_time` int NULL,
  `half_price_time` int NULL,
  `hotel_code` text NULL,
  `is_top_flag` int NULL,
  `limit_logo` text NULL,
  `ore_than_in` int NULL,
  `ore_than_price` float NULL,
  `out_time` datetime NULL,
  `plan_code` text NULL,
  `planname` text NULL,
  `start_time` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_r_special_room_price` (
  `add_top_money` float NULL,
  `add_unit_time_price` float NULL,
  `full_price` float NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `last_mod_time` datetime NULL,
  `plan_code` text NULL,
  `room_code` text NULL,
  `start_price` float NULL,
  `deposit` float NULL
);
CREATE TABLE IF NOT EXISTS `t_s_field` (
  `field_china_name` text NULL,
  `field_name` text NULL,
  `templet_id` int NULL
);
CREATE TABLE IF NOT EXISTS `t_s_info` (
  `id` text NULL,
  `is_open` text NULL,
  `msg_amount` text NULL,
  `msg_total` text NULL
);
CREATE TABLE IF NOT EXISTS `t_s_queue` (
  `content` text NULL,
  `create_time` datetime NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `status` int NULL,
  `tel` text NULL,
  `template_id` int NULL
);
CREATE TABLE IF NOT EXISTS `t_s_registerInfo` (
  `account` text NULL,
  `hotel_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_s_templet` (
  `content_id` int NULL,
  `hotel_code` text NULL,
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `is_send` int NULL,
  `send_time` int NULL,
  `tel` text NULL
);
CREATE TABLE IF NOT EXISTS `t_s_templetcontent` (
  `content` text NULL,
  `hotel_code` text NULL,
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_u_breakfast_voucher` (
  `breakfastNo` text NULL,
  `creater` text NULL,
  `createTime` datetime NULL,
  `hotel_code` text NULL,
  `num` int NULL,
  `orderNo` text NULL,
  `roomNo` text NULL,
  `shif_no` text NULL,
  `standardName` text NULL,
  `state` text NULL,
  `valid_date` datetime NULL,
  `remark` text NULL,
  `valid_date2` datetime NULL,
  `valid_date1` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_u_check_in` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_u_check_in_log` (
  `bigbusiness_type` text NULL,
  `business_detail` text NULL,
  `business_type` text NULL,
  `creater` text NULL,
  `create_time` datetime NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `ip` text NULL,
  `name` text NULL,
  `order_no` text NULL,
  `price` float NULL,
  `room_no` text NULL,
  `isChanged` tinyint(1) NULL,
  `isDeleted` tinyint(1) NULL,
  `starttime` datetime NULL,
  `endtime` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_u_deposit` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_u_guest` (
  `address` text NULL,
  `archives_no` text NULL,
  `birthday` datetime NULL,
  `black` smallint NULL,
  `black_creater` text NULL,
  `black_reason` text NULL,
  `black_time` datetime NULL,
  `car_no` text NULL,
  `cert_no` text NULL,
  `cert_type` text NULL,
  `company` text NULL,
  `creater` text NULL,
  `create_time` datetime NULL,
  `email` text NULL,
  `hobby` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `mobile` text NULL,
  `name` text NULL,
  `nationality` text NULL,
  `need` text NULL,
  `photo` longblob NULL,
  `qq` text NULL,
  `regions` text NULL,
  `remark` text NULL,
  `sex` smallint NULL,
  `spell` text NULL,
  `weixin` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_guests_goods_management` (
  `hotel_code` text NULL,
  `googs_name` text NULL,
  `googs_type` text NULL,
  `guest_name` text NULL,
  `is_receive` int NULL,
  `mobile` text NULL,
  `order_no` text NULL,
  `receive_operator` text NULL,
  `receive_time` datetime NULL,
  `reference_price` text NULL,
  `remark` text NULL,
  `room_no` text NULL,
  `storage_time` datetime NULL,
  `store_operator` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_history_order` (
  `account_into` smallint NULL,
  `activity_code` text NULL,
  `address` text NULL,
  `breakfast` int NULL,
  `call_free` smallint NULL,
  `call_level` text NULL,
  `channel` text NULL,
  `checkinno` text NULL,
  `checkintime` datetime NULL,
  `create_time` datetime NULL,
  `credit_limit` float NULL,
  `days` int NULL,
  `duecheckouttime` datetime NULL,
  `email` text NULL,
  `hotelcode` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `idnumber` text NULL,
  `info_secret` text NULL,
  `inoperator` text NULL,
  `inorder` text NULL,
  `invoic_class_no` text NULL,
  `invoice_no` text NULL,
  `invoic_operator` text NULL,
  `invoic_time` datetime NULL,
  `is_hand_price` int NULL,
  `market_type` text NULL,
  `medi_code` text NULL,
  `member_acc_no` text NULL,
  `member_code` text NULL,
  `name` text NULL,
  `need_breakfast` int NULL,
  `order_source` text NULL,
  `order_type` text NULL,
  `other` double NULL,
  `other_info` text NULL,
  `outoperator` text NULL,
  `outorder` text NULL,
  `out_time` datetime NULL,
  `park_no` text NULL,
  `price` float NULL,
  `rela_code` text NULL,
  `remark` text NULL,
  `roomcharge` double NULL,
  `room_code` text NULL,
  `room_credit_limit` float NULL,
  `room_manage_remark` text NULL,
  `room_manage_state` text NULL,
  `roomno` text NULL,
  `roomtypecode` text NULL,
  `salesman` text NULL,
  `spell` text NULL,
  `standard` text NULL,
  `standard_type` text NULL,
  `third_order_no` text NULL,
  `type` text NULL,
  `unit_acc_no` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_lease_manger` (
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `inde_price` float NULL,
  `items_code` text NULL,
  `lease_price` float NULL,
  `remark` text NULL,
  `spell` text NULL,
  `title` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_male_model` (
  `hotelcode` text NULL,
  `code` text NULL,
  `name` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_male_pay` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_u_med_rake_back` (
  `add_top_money` float NULL,
  `add_unit_time_price` float NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `last_mod_time` datetime NULL,
  `medi_code` text NULL,
  `room_price` float NULL,
  `room_type_code` text NULL,
  `start_price` float NULL,
  `first_deposit` float NULL,
  `remark` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_medi` (
  `arch_mode` smallint NULL,
  `attach_amount` float NULL,
  `balance` float NULL,
  `bank_account` text NULL,
  `breakfast_num` int NULL,
  `contract_begin` datetime NULL,
  `contract_end` datetime NULL,
  `contract_no` text NULL,
  `creater` text NULL,
  `create_time` datetime NULL,
  `custom_type` smallint NULL,
  `email` text NULL,
  `fax` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `is_disable` smallint NULL,
  `link_man` text NULL,
  `medi_code` text NULL,
  `medi_identification` text NULL,
  `medi_name` text NULL,
  `mobile` text NULL,
  `ratio` text NULL,
  `remark` text NULL,
  `source` text NULL,
  `standard` text NULL,
  `standard_type` text NULL,
  `tel` text NULL,
  `type_code` text NULL,
  `unit_name` text NULL,
  `user_id` text NULL,
  `secrecy` int NULL,
  `where_begin_time` datetime NULL,
  `where_end_time` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_u_member` (
  `acc_no` text NULL,
  `archives_no` text NULL,
  `card_no` text NULL,
  `card_nos` text NULL,
  `card_serial_no` text NULL,
  `consume_money` float NULL,
  `create_time` datetime NULL,
  `freeze_money` float NULL DEFAULT 0,
  `grant_date` datetime NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `intr_arch_no` text NULL,
  `invalid_date` datetime NULL,
  `last_mod_time` datetime NULL,
  `member_state` smallint NULL,
  `member_type` text NULL,
  `name` text NULL,
  `open_id` text NULL,
  `overage` float NULL,
  `overdraw_amount` float NULL,
  `password` text NULL,
  `present` float NULL,
  `remain_point` int NULL,
  `remark` text NULL,
  `salesman` text NULL,
  `source` text NULL,
  `tel` text NULL,
  `thirdmoney` float NULL,
  `thirdorder` text NULL,
  `thirdscore` int NULL,
  `total_consume` float NULL,
  `total_exchange` int NULL,
  `total_money` float NULL,
  `total_recharge` float NULL,
  `total_score` int NULL,
  `weixin` text NULL,
  `where_begintime` datetime NULL,
  `classNo` text NULL,
  `project_name` text NULL,
  `where_endtime` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_u_member_type` (
  `name` text NULL,
  `accrule_code` text NULL,
  `card_cost` float NULL,
  `checkin_standard` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `integral` text NULL,
  `level` text NULL,
  `link_code` text NULL,
  `out_time` text NULL,
  `overdraw` smallint NULL,
  `recharge` smallint NULL,
  `remark` text NULL,
  `reserve_time` text NULL,
  `system_default` text NULL,
  `type_code` text NULL,
  `type_name` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_order` (
  `account_to` smallint NULL,
  `activity_code` text NULL,
  `address` text NULL,
  `archives_no` text NULL,
  `breakfast` text NULL,
  `call_level` smallint NULL,
  `cancel_auto` text NULL,
  `channel` text NULL,
  `check_in_time` datetime NULL,
  `create_time` datetime NULL,
  `credit_limit` float NULL,
  `cred_no` text NULL,
  `cred_type_code` text NULL,
  `days` int NULL,
  `due_check_out_time` datetime NULL,
  `email` text NULL,
  `free_talk` smallint NULL,
  `gift_flash_limit` float NULL,
  `group_mark` text NULL,
  `hotelcode` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `in_class_no` text NULL,
  `in_creater` text NULL,
  `in_hotel` int NULL,
  `in_state1` text NULL,
  `in_time` datetime NULL,
  `invoice_no` text NULL,
  `is_handprice` int NULL,
  `market_type` text NULL,
  `medi_code` text NULL,
  `member_acc_no` text NULL,
  `name` text NULL,
  `need_breakfast` int NULL,
  `order_no` text NULL,
  `order_source` text NULL,
  `order_type` text NULL,
  `others` text NULL,
  `out_time` datetime NULL,
  `park_no` text NULL,
  `pay_type` text NULL,
  `price` float NULL,
  `rela_code` text NULL,
  `remark` text NULL,
  `room_code` text NULL,
  `room_credit_limit` float NULL,
  `room_manage_remark` text NULL,
  `room_manage_state` text NULL,
  `room_no` text NULL,
  `room_type_code` text NULL,
  `salesman` text NULL,
  `secrecy` smallint NULL,
  `spell` text NULL,
  `standard` text NULL,
  `standard_type` smallint NULL,
  `third_order_no` text NULL,
  `unit_acc_no` text NULL,
  `guarantee_no` text NULL,
  `in_state2` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_order_rela` (
  `create_time` datetime NULL,
  `ff` float NULL,
  `go_why` text NULL,
  `group_mark` text NULL,
  `guestsource` text NULL,
  `hotelcode` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `in_state` text NULL,
  `invoic_creater` text NULL,
  `invoic_shift` text NULL,
  `invoic_state` text NULL,
  `invoic_time` datetime NULL,
  `main_mark` text NULL,
  `name` text NULL,
  `nights` float NULL,
  `order_no` text NULL,
  `rela_code` text NULL,
  `related_order_no` text NULL,
  `roomn` text NULL,
  `standard_type` text NULL,
  `where_begintime` datetime NULL,
  `where_endtime` datetime NULL,
  `where_outtime` datetime NULL,
  `where_outtime2` datetime NULL,
  `order_type` text NULL,
  `standard` text NULL,
  `markettype` text NULL,
  `third_order_no` text NULL,
  `where_condition` text NULL,
  `where_checkIntime` datetime NULL,
  `where_checkIntime2` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_u_pay_method` (
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `pay_code` text NULL,
  `pay_name` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_project_rela` (
  `hotelcode` text NULL,
  `model_code` text NULL,
  `project_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_protocol_price` (
  `add_top_money` float NULL,
  `add_unit_time_price` float NULL,
  `archives_no` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `last_mod_time` datetime NULL,
  `price` float NULL,
  `room_type_code` text NULL,
  `start_price` float NULL,
  `first_deposit` float NULL,
  `remark` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_protocol_unit` (
  `addr` text NULL,
  `archives_no` text NULL,
  `attach_amount` float NULL,
  `balance` float NULL,
  `bank_account` text NULL,
  `breakfast_num` int NULL,
  `contract_begin` datetime NULL,
  `contract_end` datetime NULL,
  `contract_no` text NULL,
  `creater` text NULL,
  `create_time` datetime NULL,
  `email` text NULL,
  `fax` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `is_disable` smallint NULL,
  `link_man` text NULL,
  `mobile` text NULL,
  `name` text NULL,
  `remark` text NULL,
  `source` text NULL,
  `spells` text NULL,
  `standard` text NULL,
  `tel` text NULL,
  `user_id` text NULL,
  `secrecy` int NULL,
  `spell` text NULL,
  `standard_type` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_reserve` (
  `activity_code` text NULL,
  `batch_no` text NULL,
  `channel` text NULL,
  `creater` text NULL,
  `create_time` datetime NULL,
  `create_time1` datetime NULL,
  `create_time2` datetime NULL,
  `credit_limit` float NULL,
  `cred_no` text NULL,
  `daynum` int NULL,
  `gift_flash_limit` float NULL,
  `groupname` text NULL,
  `guarantee_amount` float NULL,
  `guarantee_tpye` text NULL,
  `hotelcode` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `in_time` datetime NULL,
  `in_time1` datetime NULL,
  `isgroup` smallint NULL,
  `keep_time` datetime NULL,
  `last_arrival_datetime` datetime NULL,
  `market_type` text NULL,
  `medi_code` text NULL,
  `menber_no` text NULL,
  `mobile` text NULL,
  `name` text NULL,
  `order_no` text NULL,
  `order_source` text NULL,
  `order_type` text NULL,
  `out_time` datetime NULL,
  `remark` text NULL,
  `room_credit_limit` float NULL,
  `salesman` text NULL,
  `standard` text NULL,
  `standard_type` text NULL,
  `state` text NULL,
  `third_order_no` text NULL,
  `unit_acc_no` text NULL,
  `in_time2` datetime NULL,
  `order_method` text NULL,
  `displayorder` text NULL,
  `reserverMode` text NULL,
  `isenable` tinyint(1) NULL,
  `isenablepf` tinyint(1) NULL
);
CREATE TABLE IF NOT EXISTS `t_u_reserve_room` (
  `activity_code` text NULL,
  `amount` int NULL,
  `break_fast` bigint NULL,
  `create_time` datetime NULL,
  `hotelcode` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `is_handprice` int NULL,
  `main_order_no` text NULL,
  `order_no` text NULL,
  `price` float NULL,
  `remark` text NULL,
  `room_code` text NULL,
  `roomtype_code` text NULL,
  `state` text NULL,
  `unit_acc_no` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_room_price` (
  `add_top_money` float NULL,
  `add_unit_time_price` float NULL,
  `breakfast_num` int NULL,
  `discount_price` float NULL,
  `first_deposit` float NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `last_mod_time` datetime NULL,
  `remark` text NULL,
  `roomtype_code` text NULL,
  `start_price` float NULL,
  `type_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_taxi_registra` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_u_team` (
  `channel` text NULL,
  `hotelcode` text NULL,
  `in_time` datetime NULL,
  `isgroup` int NULL,
  `male_code` text NULL,
  `market_type` text NULL,
  `name` text NULL,
  `out_time` datetime NULL,
  `rela_code` text NULL,
  `standard` text NULL,
  `state` text NULL,
  `team_name` text NULL,
  `cred_no` text NULL,
  `daynum` int NULL,
  `menber_no` text NULL,
  `mobile` text NULL,
  `remark` text NULL,
  `standard_type` text NULL,
  `unit_acc_no` text NULL,
  `in_state` text NULL,
  `invoic_state` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_together` (
  `address` text NULL,
  `checkinno` text NULL,
  `create_time` datetime NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `idnumber` text NULL,
  `name` text NULL,
  `photo` longblob NULL,
  `remark` text NULL,
  `roomCode` text NULL,
  `sex` smallint NULL,
  `cred_type_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_together_new` (
  `archives_no` text NULL,
  `order_no` text NULL,
  `room_no` text NULL
);
CREATE TABLE IF NOT EXISTS `t_u_unit_medi_type` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_u_wake_service` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS `t_w_allot_detail` (
  `goods_code` text NULL,
  `goods_num` double NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `allot_code` text NULL,
  `isChanged` tinyint(1) NULL
);
CREATE TABLE IF NOT EXISTS `t_w_goods` (
  `cate_code` text NULL,
  `goods_code` text NULL,
  `goods_title` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `sale_byzero` int NULL,
  `spell` text NULL,
  `stop` int NULL,
  `unit_code` text NULL,
  `warehouse_Code` text NULL,
  `barcode` text NULL,
  `maximum` double NULL,
  `minimum` double NULL,
  `mini_in_price` float NULL,
  `mini_price` float NULL,
  `mini_price_consult` int NULL,
  `mini_sale` int NULL,
  `ref_price` float NULL,
  `remark` text NULL,
  `sale` int NULL,
  `sale_size` text NULL
);
CREATE TABLE IF NOT EXISTS `t_w_goods_category` (
  `cate_code` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `cate_title` text NULL,
  `first_letter` text NULL,
  `isChanged` tinyint(1) NULL,
  `isDeleted` tinyint(1) NULL,
  `parent_cate_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_w_goods_in` (
  `creater` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `in_code` text NULL,
  `in_money` float NULL,
  `in_time` datetime NULL,
  `in_type` text NULL,
  `rebate` int NULL,
  `supplier_code` text NULL,
  `warehouse_code` text NULL,
  `where_begintime` datetime NULL,
  `where_endtime` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_w_goods_in_detail` (
  `goods_code` text NULL,
  `goods_num` double NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `in_code` text NULL,
  `in_price` float NULL,
  `out_num` double NULL,
  `warehouse_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_w_goods_out` (
  `creater` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `out_code` text NULL,
  `out_price` float NULL,
  `out_time` datetime NULL,
  `out_type` text NULL,
  `out_warehouse_code` text NULL,
  `rebate` int NULL,
  `supplier_code` text NULL,
  `where_begintime` datetime NULL,
  `where_endtime` datetime NULL,
  `dept_code` text NULL,
  `isChanged` tinyint(1) NULL,
  `isDeleted` tinyint(1) NULL,
  `operator` text NULL,
  `remark` text NULL
);
CREATE TABLE IF NOT EXISTS `t_w_goods_out_detail` (
  `goods_code` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `out_code` text NULL,
  `out_num` double NULL,
  `out_price` float NULL,
  `isChanged` tinyint(1) NULL
);
CREATE TABLE IF NOT EXISTS `t_w_goods_store` (
  `goods_code` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `mini_sale` int NULL,
  `sale_by_zero` int NULL,
  `store_num` double NULL,
  `total_amount` decimal(18,2) NULL,
  `warehouse_code` text NULL,
  `categorie` text NULL,
  `where_goods_title_spell` text NULL
);
CREATE TABLE IF NOT EXISTS `t_w_goods_unit` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `unit_code` text NULL,
  `unit_title` text NULL
);
CREATE TABLE IF NOT EXISTS `t_w_loss_overflow` (
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `voucher_type` int NULL,
  `warehouse_code` text NULL,
  `isChanged` tinyint(1) NULL,
  `isDeleted` tinyint(1) NULL,
  `operator` text NULL,
  `remark` text NULL,
  `voucher_code` text NULL,
  `warehouse_title` text NULL,
  `where_begintime` datetime NULL,
  `where_endtime` datetime NULL,
  `voucher_time` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_w_loss_overflow_detail` (
  `goods_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `num` double NULL,
  `isChanged` tinyint(1) NULL,
  `voucher_code` text NULL
);
CREATE TABLE IF NOT EXISTS `t_w_sale` (
  `cost` float NULL,
  `goods_code` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `num` double NULL,
  `price` double NULL,
  `remark` text NULL,
  `sale_time` datetime NULL,
  `seller` text NULL,
  `warehouse_code` text NULL,
  `where_begintime` datetime NULL,
  `where_endtime` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_w_sale_total` (
  `hotel_code` text NULL,
  `catetitle` text NULL,
  `goodstitle` text NULL,
  `start_time` datetime NULL,
  `end_time` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_w_store_allot` (
  `creater` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `in_ware_code` text NULL,
  `out_ware_code` text NULL,
  `allot_code` text NULL,
  `allot_time` datetime NULL,
  `isChanged` tinyint(1) NULL,
  `isDeleted` tinyint(1) NULL,
  `operator` text NULL,
  `remark` text NULL,
  `where_begintime` datetime NULL,
  `where_endtime` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_w_supplier` (
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `linkman` text NULL,
  `stop` int NULL,
  `supplier_code` text NULL,
  `supplier_title` text NULL,
  `tel` text NULL,
  `account_name` text NULL,
  `account_no` text NULL,
  `address` text NULL,
  `bank` text NULL,
  `fax` text NULL,
  `remark` text NULL
);
CREATE TABLE IF NOT EXISTS `t_w_supplier_schedule` (
  `create_time` datetime NULL,
  `hotel_code` text NULL,
  `initial_id` text NULL,
  `supplier_code` text NULL,
  `initial_balance` float NULL
);
CREATE TABLE IF NOT EXISTS `t_w_unit_account` (
  `bank_code` text NULL,
  `business_type` text NULL,
  `code` text NULL,
  `create_time` datetime NULL,
  `creater` text NULL,
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `price` float NULL,
  `supplier_code` text NULL,
  `where_begintime` datetime NULL,
  `where_endtime` datetime NULL
);
CREATE TABLE IF NOT EXISTS `t_w_warehouse` (
  `hotel_code` text NULL,
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `stop` int NULL,
  `temp` int NULL,
  `warehouse_code` text NULL,
  `warehouse_title` text NULL
);
CREATE TABLE IF NOT EXISTS `t_role_model` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `hotel_code` text NULL,
  `role_code` text NULL,
  `model_code` text NULL
);
-- 初始化记录（千里眼同步用）：实体 Inint（hotelcode, hotelcodetype）
CREATE TABLE IF NOT EXISTS `t_h_inint` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `hotelcode` text NULL,
  `hotelcodetype` text NULL
);
-- 实体 THTemplateDetail 尚无字段：只建主键，好让 select t.* 能跑
CREATE TABLE IF NOT EXISTS `t_h_template_detail` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
-- 实体 THTemplate 尚无字段：只建主键，好让 select t.* 能跑
CREATE TABLE IF NOT EXISTS `t_h_template` (
  `id` bigint NOT NULL AUTO_INCREMENT PRIMARY KEY
);
