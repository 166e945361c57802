/*
 * Runs a server-side data initialization for the backstage. It fetches the database table names
 * through a SysHzServiceClient, filters them against hard-coded skip lists, and asks the service
 * to initialize each remaining table in one of three modes. The bool constructor is the usual
 * entry: it stores the mode, creates the client and loads UserTableslist via Inint, then runs
 * InintData, which picks AllInitData or BusinessInitData. CkInintData runs the same pattern for
 * the warehouse pass. ContentName holds a status text set before and after each pass, and any
 * failure aborts the client and is rethrown as a plain Exception carrying the original message.
 */
using System;
using System.Linq;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;
using Backstage.View;
using Model;
using Common.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using System.Windows.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using Model.HotelService;

namespace Backstage.ViewModel
{
    /// <summary>
    /// The service client in _conClient is shared by Inint, the three passes and CkInintData. Every
    /// pass reads UserTableslist, so Inint must have run on this instance before a pass starts.
    /// </summary>
    public class DataInitViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// The container and region manager are kept only by the first constructor, for the view
        /// registration it performs.
        /// </summary>
        IUnityContainer _unity;
        IRegionManager _region;
        /// <summary>
        /// Chooses the pass that InintData runs when it is called from the bool constructor: true
        /// means AllInitData, false means BusinessInitData. It is exposed through AbsluteInit.
        /// </summary>
        bool _abslutinit = false;
        /// <summary>
        /// Created by Inint and null until then. AllInitData closes it after a full run and the
        /// error paths abort it; Inint is the only place that replaces it, and CkInintData calls
        /// Inint to get a new one.
        /// </summary>
        private SysHzServiceClient _conClient;
        /// <summary>
        /// Registers the view for the region named DataInitView, with a factory that resolves this
        /// class from the container under the name DataInitViewModel. Unlike the bool constructor,
        /// this one neither creates the service client nor loads tables.
        /// </summary>
        public DataInitViewModel(IUnityContainer unity, IRegionManager region)
        {
            base.DisPlayName = "数据初始化";
            _unity = unity;
            _region = region;
            //添加视图
            _region.RegisterViewWithRegion("DataInitView", () => _unity.Resolve<DataInitViewModel>("DataInitViewModel"));
        }
        /// <summary>
        /// Runs the whole initialization synchronously during construction. The flag is stored
        /// first because InintData reads it through AbsluteInit, and Inint must come before
        /// InintData because InintData uses _conClient. Exceptions from either step escape the
        /// constructor.
        /// </summary>
        public DataInitViewModel(bool isallclear)
        {
            _abslutinit = isallclear;
            Inint();
            InintData(this.AbsluteInit);
        }
        /// <summary>
        /// Leaves _conClient and UserTableslist null. Of the init entry points, only CkInintData
        /// works on an instance built this way, because it calls Inint itself.
        /// </summary>
        public DataInitViewModel()
        {

        }
        /// <summary>
        /// Calls BackUp on the service first and starts a pass only when that returns false; when
        /// it returns true, nothing is initialized and ContentName stays unchanged. Example:
        /// InintData(true) with BackUp returning false sets the in-progress text, runs AllInitData
        /// over the list, then sets the success text.
        /// </summary>
        public void InintData(bool absmodethoe)
        {
            try
            {
                bool succ = _conClient.BackUp();
                if (!succ)
                {
                    if (absmodethoe)
                    {
                        // The success text is set only after the pass returns. If a table fails,
                        // the exception skips that assignment, so ContentName keeps the
                        // in-progress text.
                        ContentName = "正在完全数据初始化中......";
                        AllInitData();
                        ContentName = "数据完全初始化成功！";
                    }
                    else
                    {
                        ContentName = "正在营业数据初始化中......";
                        BusinessInitData();
                        ContentName = "营业数据初始化成功！";
                    }
                }
            }
            catch (Exception ex)
            {
                // Abort tears down the client after a failure, before the error is rethrown. The
                // new Exception keeps only the message, so callers lose the original exception
                // type and stack trace.
                _conClient.Abort();
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Creates a new service client, replacing any earlier one, and loads the table list by
        /// passing a freshly constructed THSysHz to SearchAllTableName. Each returned dictionary is
        /// read under the key tablename by every pass.
        /// </summary>
        private void Inint()
        {
            _conClient = new SysHzServiceClient();
            Model.HotelService.THSysHz thsyshz = new Model.HotelService.THSysHz();
            UserTableslist = _conClient.SearchAllTableName(thsyshz);
        }

        public void Refresh()
        {
        }
        /// <summary>
        /// The full pass sends mode "0". It walks UserTableslist in order and asks the service to
        /// initialize each table not named in the skip list below. When every table succeeds it
        /// closes the client at the end.
        /// </summary>
        private void AllInitData()
        {

            foreach (Dictionary<object, object> d in UserTableslist)
            {

                // The skip list uses Equals on the tablename value, so for string values the match
                // is exact and case-sensitive; a dictionary without a tablename key throws. Tables
                // such as t_h_user, t_r_room_type and t_u_guest are absent here but listed in
                // BusinessInitData, so of those two passes only the full pass initializes them.
                if ((!(d["tablename"].Equals("QRTZ_BLOB_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_CALENDARS"))) &&
                    (!(d["tablename"].Equals("QRTZ_CRON_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_FIRED_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_JOB_DETAILS"))) &&
                    (!(d["tablename"].Equals("QRTZ_JOB_LISTENERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_LOCKS"))) &&
                    (!(d["tablename"].Equals("QRTZ_PAUSED_TRIGGER_GRPS"))) &&
                    (!(d["tablename"].Equals("QRTZ_SCHEDULER_STATE"))) &&
                    (!(d["tablename"].Equals("QRTZ_SIMPLE_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_TRIGGER_LISTENERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("t_m_storevaluemode"))) &&
                    (!(d["tablename"].Equals("t_s_field"))) &&
                    (!(d["tablename"].Equals("t_s_queue"))) &&
                    (!(d["tablename"].Equals("t_s_registerInfo"))) &&
                    (!(d["tablename"].Equals("t_s_templetcontent"))) &&
                    (!(d["tablename"].Equals("t_u_male_model"))) &&
                    (!(d["tablename"].Equals("t_u_pay_method"))) &&
                    (!(d["tablename"].Equals("t_u_project_rela"))) &&
                    (!(d["tablename"].Equals("t_h_empl"))) &&
                    (!(d["tablename"].Equals("t_h_hotel"))) &&
                    (!(d["tablename"].Equals("t_h_link"))) &&
                    (!(d["tablename"].Equals("t_h_module_const"))) &&
                    (!(d["tablename"].Equals("t_h_permission"))) &&
                    (!(d["tablename"].Equals("t_h_role"))) &&
                    (!(d["tablename"].Equals("t_h_sys_constant"))) &&
                    (!(d["tablename"].Equals("t_h_sys_hz"))) &&
                    (!(d["tablename"].Equals("t_h_user_role"))) &&
                    (!(d["tablename"].Equals("t_h_yserver_clicent"))) &&
                    (!(d["tablename"].Equals("t_m_pointexchangerule"))) &&
                    (!(d["tablename"].Equals("t_m_amountpresentrule"))) &&
                    (!(d["tablename"].Equals("t_h_role_perm"))) &&
                    (!(d["tablename"].Equals("t_h_serial"))) &&
                    (!(d["tablename"].Equals("t_s_templet"))) &&
                    (!(d["tablename"].Equals("t_u_settlement"))) &&
                    (!(d["tablename"].Equals("t_h_inint"))) &&
                    (!(d["tablename"].Equals("t_w_goods_unit"))) &&
                    (!(d["tablename"].Equals("t_h_blob"))) &&
                    (!(d["tablename"].Equals("t_h_obj_blob"))) &&
                    (!(d["tablename"].Equals("t_h_xml_updown"))) &&
                    (!(d["tablename"].Equals("t_w_goods"))) &&
                    (!(d["tablename"].Equals("t_w_goods_category"))) &&
                    (!(d["tablename"].Equals("t_w_goods_unit"))) &&
                    (!(d["tablename"].Equals("t_w_warehouse_admin"))) &&
                    (!(d["tablename"].Equals("t_w_warehouse"))) &&
                    (!(d["tablename"].Equals("t_w_supplier"))) &&
                    (!(d["tablename"].Equals("t_h_updatelog"))) &&
                    (!(d["tablename"].Equals("t_s_field"))) &&
                    (!(d["tablename"].Equals("t_s_templet"))) &&
                    (!(d["tablename"].Equals("t_s_templetcontent"))))
                {
                    // The catch only rethrows with throw;, which keeps the stack trace. The first
                    // failing table therefore ends the loop, the remaining tables are not
                    // processed, and Close below is skipped; InitData's catch then aborts the
                    // client.
                    try
                    {
                        // Queries the service with the table name. A non-empty result sends the
                        // table through InitGetTables together with a column name taken from the
                        // rows; an empty result sends it through InitGetTable by name only. The
                        // same query is sent again on the next line to get those rows.
                        if (_conClient.SearchCloumnByHotelCode(d["tablename"].ToString()).Count() > 0)
                        {
                            THSysHz th = new THSysHz();
                            Dictionary<object, object>[] dic = _conClient.SearchCloumnByHotelCode(d["tablename"].ToString());
                            // Each iteration overwrites both fields, so with several rows the name
                            // from the last one is what InitGetTables receives. For example, rows
                            // named a then b leave _hotelcodeClomn as b. Each row must have a name
                            // key.
                            foreach (Dictionary<object, object> dd in dic)
                            {
                                th._tablename = d["tablename"].ToString();
                                th._hotelcodeClomn = dd["name"].ToString();
                            }
                            // The mode string "0" is what these calls receive for the full pass;
                            // the business and warehouse passes send "1" and "ck" through the same
                            // two calls.
                            _conClient.InitGetTables(th, "0");
                        }
                        else
                        {
                            _conClient.InitGetTable(d["tablename"].ToString(), "0");
                        }
                    }
                    catch
                    {
                        throw;
                    }
                }

            }
            // Reached only when every listed table succeeded; on failure InintData aborts the
            // client instead.
            _conClient.Close();
        }
        /// <summary>
        /// The business pass sends mode "1". It uses the same per-table steps as AllInitData, but
        /// its longer skip list also keeps out tables such as t_h_user, t_r_room_type, t_u_guest,
        /// t_u_room_price and t_h_dept. Unlike AllInitData, it does not close the client when done.
        /// </summary>
        private void BusinessInitData()
        {

            foreach (Dictionary<object, object> d in UserTableslist)
            {

                // t_w_warehouse_admin appears in the full and warehouse skip lists but not here,
                // so this pass does initialize it.
                if ((!(d["tablename"].Equals("QRTZ_BLOB_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_CALENDARS"))) &&
                    (!(d["tablename"].Equals("QRTZ_CRON_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_FIRED_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_JOB_DETAILS"))) &&
                    (!(d["tablename"].Equals("QRTZ_JOB_LISTENERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_LOCKS"))) &&
                    (!(d["tablename"].Equals("QRTZ_PAUSED_TRIGGER_GRPS"))) &&
                    (!(d["tablename"].Equals("QRTZ_SCHEDULER_STATE"))) &&
                    (!(d["tablename"].Equals("QRTZ_SIMPLE_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_TRIGGER_LISTENERS"))) &&
                    (!(d["tablename"].Equals("t_m_storevaluemode"))) &&
                    (!(d["tablename"].Equals("t_s_field"))) &&
                    (!(d["tablename"].Equals("t_s_queue"))) &&
                    (!(d["tablename"].Equals("t_s_registerInfo"))) &&
                    (!(d["tablename"].Equals("t_s_templetcontent"))) &&
                    (!(d["tablename"].Equals("t_u_male_model"))) &&
                    (!(d["tablename"].Equals("t_u_pay_method"))) &&
                    (!(d["tablename"].Equals("t_u_project_rela"))) &&
                    (!(d["tablename"].Equals("t_h_empl"))) &&
                    (!(d["tablename"].Equals("t_h_hotel"))) &&
                    (!(d["tablename"].Equals("t_h_link"))) &&
                    (!(d["tablename"].Equals("t_h_module_const"))) &&
                    (!(d["tablename"].Equals("t_h_permission"))) &&
                    (!(d["tablename"].Equals("t_h_role"))) &&
                    (!(d["tablename"].Equals("t_h_standard"))) &&
                    (!(d["tablename"].Equals("t_h_sys_constant"))) &&
                    (!(d["tablename"].Equals("t_h_sys_hz"))) &&
                    (!(d["tablename"].Equals("t_h_user_hotel"))) &&
                    (!(d["tablename"].Equals("t_h_user_role"))) &&
                    (!(d["tablename"].Equals("t_h_yserver_clicent"))) &&
                    (!(d["tablename"].Equals("t_m_pointexchangerule"))) &&
                    (!(d["tablename"].Equals("t_m_amountpresentrule"))) &&
                    (!(d["tablename"].Equals("t_h_updatelog"))) &&
                    (!(d["tablename"].Equals("t_h_role_perm"))) &&
                    (!(d["tablename"].Equals("t_h_user"))) &&
                    (!(d["tablename"].Equals("t_r_room_type"))) &&
                    (!(d["tablename"].Equals("t_h_template_detail"))) &&
                    (!(d["tablename"].Equals("t_h_template"))) &&
                    (!(d["tablename"].Equals("t_r_building"))) &&
                    (!(d["tablename"].Equals("t_u_guest"))) &&
                    (!(d["tablename"].Equals("t_h_serial"))) &&
                    (!(d["tablename"].Equals("t_s_templet"))) &&
                    (!(d["tablename"].Equals("QRTZ_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("t_w_goods_unit"))) &&
                    (!(d["tablename"].Equals("t_m_accrule"))) &&
                    (!(d["tablename"].Equals("t_u_member_type"))) &&
                    (!(d["tablename"].Equals("t_u_settlement"))) &&
                    (!(d["tablename"].Equals("t_h_dept"))) &&
                    (!(d["tablename"].Equals("t_m_activities"))) &&
                    (!(d["tablename"].Equals("t_u_lease_manger"))) &&
                    (!(d["tablename"].Equals("t_m_promotionrule"))) &&
                    (!(d["tablename"].Equals("t_u_room_price"))) &&
                    (!(d["tablename"].Equals("t_r_special_room"))) &&
                    (!(d["tablename"].Equals("t_r_hour_room"))) &&
                    (!(d["tablename"].Equals("t_u_protocol_unit"))) &&
                    (!(d["tablename"].Equals("t_u_settlement"))) &&
                    (!(d["tablename"].Equals("t_h_inint"))) &&
                    (!(d["tablename"].Equals("t_u_protocol_price"))) &&
                    (!(d["tablename"].Equals("t_u_medi"))) &&
                    (!(d["tablename"].Equals("t_u_med_rake_back"))) &&
                    (!(d["tablename"].Equals("t_h_updatelog"))) &&
                    (!(d["tablename"].Equals("t_r_special_room_price"))) &&
                    (!(d["tablename"].Equals("t_r_hour_room_price"))) &&
                    (!(d["tablename"].Equals("t_h_blob"))) &&
                    (!(d["tablename"].Equals("t_h_obj_blob"))) &&
                    (!(d["tablename"].Equals("t_h_xml_updown"))) &&
                    (!(d["tablename"].Equals("t_w_goods"))) &&
                    (!(d["tablename"].Equals("t_w_goods_category"))) &&
                    (!(d["tablename"].Equals("t_w_goods_unit"))) &&
                    (!(d["tablename"].Equals("t_w_warehouse"))) &&
                    (!(d["tablename"].Equals("t_w_supplier"))) &&
                    (!(d["tablename"].Equals("t_m_relationmemberstandard"))) &&
                    (!(d["tablename"].Equals("t_w_unit_account"))) &&
                    (!(d["tablename"].Equals("t_s_field"))) &&
                    (!(d["tablename"].Equals("t_s_templet"))) &&
                    (!(d["tablename"].Equals("t_s_templetcontent"))))
                {
                    // As in AllInitData, the first failure ends the loop and reaches InintData's
                    // catch, which aborts the client.
                    try
                    {
                        if (_conClient.SearchCloumnByHotelCode(d["tablename"].ToString()).Count() > 0)
                        {
                            THSysHz th = new THSysHz();
                            Dictionary<object, object>[] dic = _conClient.SearchCloumnByHotelCode(d["tablename"].ToString());
                            // Only the name from the last returned row survives this loop.
                            foreach (Dictionary<object, object> dd in dic)
                            {
                                th._tablename = d["tablename"].ToString();
                                th._hotelcodeClomn = dd["name"].ToString();
                            }
                            // The mode string "1" is what marks these calls as the business pass.
                            _conClient.InitGetTables(th, "1");
                        }
                        else
                        {
                            _conClient.InitGetTable(d["tablename"].ToString(), "1");
                        }
                    }
                    catch
                    {
                        throw;


                    }
                }

            }
        }
        /// <summary>
        /// The warehouse pass sends mode "ck". It repeats the business skip list and adds order,
        /// reservation, room, member and log tables such as t_u_order, t_u_reserve, t_r_room,
        /// t_u_member and t_h_log, so it touches the fewest tables. It leaves the client open when
        /// done.
        /// </summary>
        private void CkInitDatas()
        {

            foreach (Dictionary<object, object> d in UserTableslist)
            {

                // Matching works as in the other passes: exact Equals on the tablename value, and
                // the table is processed only if it matches none of these names.
                if ((!(d["tablename"].Equals("QRTZ_BLOB_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_CALENDARS"))) &&
                    (!(d["tablename"].Equals("QRTZ_CRON_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_FIRED_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_JOB_DETAILS"))) &&
                    (!(d["tablename"].Equals("QRTZ_JOB_LISTENERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_LOCKS"))) &&
                    (!(d["tablename"].Equals("QRTZ_PAUSED_TRIGGER_GRPS"))) &&
                    (!(d["tablename"].Equals("QRTZ_SCHEDULER_STATE"))) &&
                    (!(d["tablename"].Equals("QRTZ_SIMPLE_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("QRTZ_TRIGGER_LISTENERS"))) &&
                    (!(d["tablename"].Equals("t_m_storevaluemode"))) &&
                    (!(d["tablename"].Equals("t_s_field"))) &&
                    (!(d["tablename"].Equals("t_s_queue"))) &&
                    (!(d["tablename"].Equals("t_s_registerInfo"))) &&
                    (!(d["tablename"].Equals("t_s_templetcontent"))) &&
                    (!(d["tablename"].Equals("t_u_male_model"))) &&
                    (!(d["tablename"].Equals("t_u_pay_method"))) &&
                    (!(d["tablename"].Equals("t_u_project_rela"))) &&
                    (!(d["tablename"].Equals("t_h_empl"))) &&
                    (!(d["tablename"].Equals("t_h_hotel"))) &&
                    (!(d["tablename"].Equals("t_h_link"))) &&
                    (!(d["tablename"].Equals("t_h_module_const"))) &&
                    (!(d["tablename"].Equals("t_h_permission"))) &&
                    (!(d["tablename"].Equals("t_h_role"))) &&
                    (!(d["tablename"].Equals("t_h_standard"))) &&
                    (!(d["tablename"].Equals("t_h_sys_constant"))) &&
                    (!(d["tablename"].Equals("t_h_sys_hz"))) &&
                    (!(d["tablename"].Equals("t_h_user_hotel"))) &&
                    (!(d["tablename"].Equals("t_h_user_role"))) &&
                    (!(d["tablename"].Equals("t_h_yserver_clicent"))) &&
                    (!(d["tablename"].Equals("t_m_pointexchangerule"))) &&
                    (!(d["tablename"].Equals("t_m_amountpresentrule"))) &&
                    (!(d["tablename"].Equals("t_h_updatelog"))) &&
                    (!(d["tablename"].Equals("t_h_role_perm"))) &&
                    (!(d["tablename"].Equals("t_h_user"))) &&
                    (!(d["tablename"].Equals("t_r_room_type"))) &&
                    (!(d["tablename"].Equals("t_h_template_detail"))) &&
                    (!(d["tablename"].Equals("t_h_template"))) &&
                    (!(d["tablename"].Equals("t_r_building"))) &&
                    (!(d["tablename"].Equals("t_u_guest"))) &&
                    (!(d["tablename"].Equals("t_h_serial"))) &&
                    (!(d["tablename"].Equals("t_s_templet"))) &&
                    (!(d["tablename"].Equals("QRTZ_TRIGGERS"))) &&
                    (!(d["tablename"].Equals("t_w_goods_unit"))) &&
                    (!(d["tablename"].Equals("t_m_accrule"))) &&
                    (!(d["tablename"].Equals("t_u_member_type"))) &&
                    (!(d["tablename"].Equals("t_u_settlement"))) &&
                    (!(d["tablename"].Equals("t_h_dept"))) &&
                    (!(d["tablename"].Equals("t_m_activities"))) &&
                    (!(d["tablename"].Equals("t_u_lease_manger"))) &&
                    (!(d["tablename"].Equals("t_m_promotionrule"))) &&
                    (!(d["tablename"].Equals("t_u_room_price"))) &&
                    (!(d["tablename"].Equals("t_r_special_room"))) &&
                    (!(d["tablename"].Equals("t_r_hour_room"))) &&
                    (!(d["tablename"].Equals("t_u_protocol_unit"))) &&
                    (!(d["tablename"].Equals("t_u_settlement"))) &&
                    (!(d["tablename"].Equals("t_h_inint"))) &&
                    (!(d["tablename"].Equals("t_u_protocol_price"))) &&
                    (!(d["tablename"].Equals("t_u_medi"))) &&
                    (!(d["tablename"].Equals("t_u_med_rake_back"))) &&
                    (!(d["tablename"].Equals("t_h_updatelog"))) &&
                    (!(d["tablename"].Equals("t_r_special_room_price"))) &&
                    (!(d["tablename"].Equals("t_r_hour_room_price"))) &&
                    (!(d["tablename"].Equals("t_h_blob"))) &&
                    (!(d["tablename"].Equals("t_h_obj_blob"))) &&
                    (!(d["tablename"].Equals("t_h_xml_updown"))) &&
                    (!(d["tablename"].Equals("t_w_goods"))) &&
                    (!(d["tablename"].Equals("t_w_goods_category"))) &&
                    (!(d["tablename"].Equals("t_w_goods_unit"))) &&
                     (!(d["tablename"].Equals("t_w_warehouse_admin"))) &&
                    (!(d["tablename"].Equals("t_w_warehouse"))) &&
                    (!(d["tablename"].Equals("t_w_supplier"))) &&
                    (!(d["tablename"].Equals("t_h_bank_account"))) &&
                    (!(d["tablename"].Equals("t_h_bill_no_maintenance"))) &&
                    (!(d["tablename"].Equals("t_h_bill_related"))) &&
                    (!(d["tablename"].Equals("t_h_business"))) &&
                    (!(d["tablename"].Equals("t_h_credit_settle_record"))) &&
                    (!(d["tablename"].Equals("t_h_invoice_records"))) &&
                    (!(d["tablename"].Equals("t_h_log"))) &&
                    (!(d["tablename"].Equals("t_h_message"))) &&
                    (!(d["tablename"].Equals("t_h_shift"))) &&
                    (!(d["tablename"].Equals("t_m_pointexchangelog"))) &&
                    (!(d["tablename"].Equals("t_m_pointlog"))) &&
                    (!(d["tablename"].Equals("t_m_promotionlog"))) &&
                    (!(d["tablename"].Equals("t_m_relationmemberstandard"))) &&
                    (!(d["tablename"].Equals("t_r_anomaly"))) &&
                    (!(d["tablename"].Equals("t_r_holiday_price"))) &&
                    (!(d["tablename"].Equals("t_r_repair_plan"))) &&
                    (!(d["tablename"].Equals("t_u_lease_mangert_rela"))) &&
                    (!(d["tablename"].Equals("t_r_room_state_log"))) &&
                    (!(d["tablename"].Equals("t_u_check_in_log"))) &&
                    (!(d["tablename"].Equals("t_u_deposit"))) &&
                    (!(d["tablename"].Equals("t_u_history_order"))) &&
                    (!(d["tablename"].Equals("t_u_order"))) &&
                    (!(d["tablename"].Equals("t_u_order_rela"))) &&
                    (!(d["tablename"].Equals("t_u_reserve"))) &&
                    (!(d["tablename"].Equals("t_u_reserve_room"))) &&
                    (!(d["tablename"].Equals("t_u_taxi_registra"))) &&
                    (!(d["tablename"].Equals("t_u_team"))) &&
                    (!(d["tablename"].Equals("t_u_together"))) &&
                    (!(d["tablename"].Equals("t_u_unit_medi_type"))) &&
                    (!(d["tablename"].Equals("t_u_wake_service"))) &&
                    (!(d["tablename"].Equals("t_w_unit_account"))) &&
                    (!(d["tablename"].Equals("t_r_room"))) &&
                    (!(d["tablename"].Equals("t_h_accounts"))) &&
                    (!(d["tablename"].Equals("t_h_print_history"))) &&
                    (!(d["tablename"].Equals("t_m_changecardlog"))) &&
                    (!(d["tablename"].Equals("t_u_member"))) &&
                    (!(d["tablename"].Equals("t_s_field"))) &&
                    (!(d["tablename"].Equals("t_s_templet"))) &&
                    (!(d["tablename"].Equals("t_s_templetcontent"))) &&
                    (!(d["tablename"].Equals("t_s_registerInfo"))) &&
                    (!(d["tablename"].Equals("t_s_queue"))))
                {
                    // A failing table stops the loop here too, and the rethrown error reaches
                    // CkInintData's catch.
                    try
                    {
                        if (_conClient.SearchCloumnByHotelCode(d["tablename"].ToString()).Count() > 0)
                        {
                            THSysHz th = new THSysHz();
                            Dictionary<object, object>[] dic = _conClient.SearchCloumnByHotelCode(d["tablename"].ToString());
                            // As in the other passes, the column name from the last returned row
                            // is the one sent.
                            foreach (Dictionary<object, object> dd in dic)
                            {
                                th._tablename = d["tablename"].ToString();
                                th._hotelcodeClomn = dd["name"].ToString();
                            }
                            // The mode string "ck" is what marks these calls as the warehouse
                            // pass.
                            _conClient.InitGetTables(th, "ck");
                        }
                        else
                        {
                            _conClient.InitGetTable(d["tablename"].ToString(), "ck");
                        }
                    }
                    catch
                    {
                        throw;


                    }
                }

            }
        }
        /// <summary>
        /// Public entry for the warehouse pass. It calls Inint itself, so it works on an instance
        /// from any constructor. Like InintData, it runs the pass only when BackUp returns false.
        /// On success the client stays open; on failure it is aborted and the error is rethrown
        /// with its message only.
        /// </summary>
        public void CkInintData()
        {
            try
            {
                Inint();
                bool succ = _conClient.BackUp();
                if (!succ)
                {
                        ContentName = "正在仓库初始化中......";
                        CkInitDatas();
                        ContentName = "仓库数据初始化成功！";
                }
            }
            catch (Exception ex)
            {
                _conClient.Abort();
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Filled by Inint, with one dictionary per table and the name under tablename. It is null
        /// until Inint runs, and a null list makes any pass throw as soon as its foreach starts.
        /// </summary>
        public Dictionary<object, object>[] UserTableslist
        {
            get;
            set;
        }
        /// <summary>
        /// Read by the bool constructor to choose the pass. Changing it afterwards does not rerun
        /// anything, and InintData takes the mode as a parameter rather than reading this property.
        /// </summary>
        public bool AbsluteInit
        {
            get { return _abslutinit; }
            set
            {
                _abslutinit = value;
            }
        }
        string _contentname;
        /// <summary>
        /// Status text for the current pass, set by InintData and CkInintData before a pass starts
        /// and again after it succeeds.
        /// </summary>
        public string ContentName 
        {
            get { return _contentname; }
            set {
                _contentname = value;
            }
        }
    }
}
