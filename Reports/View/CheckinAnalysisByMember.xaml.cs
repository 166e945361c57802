/*
 * Builds a member-level check-in analysis report in a WPF control. An ActiveReports page report is
 * loaded from an .rdlx file, and its data sets are supplied on demand through the LocateDataSource
 * event. For DataSet1, load_data reads the chosen date range on the UI thread, queries account
 * rows, converts them to TUOrderRela entities, and merges related rows in HandleOrder. It then
 * groups the rows by member level into rent rate and average price figures. DataSet2 gets the same
 * date range as a single row, and the rendered document can be exported to an Excel file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports;
using System.IO;
using Model.ServiceConnect;
using Common;
using System.Data;
using Model.HotelService;
using Telerik.Windows.Controls;
using Reports.ReportModels;
using TUOrderRela = Model.UserService.TUOrderRela;

namespace Reports.View
{
	public partial class CheckinAnalysisByMember : UserControl
	{
		/// <summary>
		/// Report definitions are read from Reports\AR under the application base directory, so the
		/// .rdlx file must be deployed there.
		/// </summary>
		string CurrentFileLocation =  AppDomain.CurrentDomain.BaseDirectory + "Reports\\AR\\";
		private PageDocument document;
		private PageReport report;
		private string hotelName = string.Empty;
		/// <summary>
		/// These defaults are overwritten from the date pickers each time a data set is requested.
		/// </summary>
		private DateTime? beginDate = DateTime.Now.Date;
		private DateTime? endDate = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
		public CheckinAnalysisByMember()
		{
			this.InitializeComponent();
			// The pickers start on yesterday, from midnight to 23:59:59.
			BeginDate.SelectedValue = DateTime.Now.Date.AddDays(-1);
			EndDate.SelectedValue = DateTime.Now.Date.AddSeconds(-1);
			report = new PageReport(new FileInfo(CurrentFileLocation + "CheckinAnalysisByMember.rdlx"));
			document = new GrapeCity.ActiveReports.Document.PageDocument( report );
			// The handler is attached before any Load_Report call, because the viewer gets its
			// data through this event.
			document.LocateDataSource += new LocateDataSourceEventHandler( OnLocateDataSource );
			// First() throws if no hotel matches the report hotel code.
			hotelName = HotelConnect.SearchHHotel(new THHotel { _hotel_code = CommonEnums.ReportHotelCode }).First()._name;
            Load_Report();
		}
		private void RadButton_Click(object sender, RoutedEventArgs e)
		{
			Load_Report();
		}
        void Load_Report()
        {
			// Values.Add appends, so each call adds another copy of the hotel name to the first
			// parameter's default value list.
			this.report.Report.ReportParameters[0].DefaultValue.Values.Add (hotelName);//酒店名称
			// Loading the document makes the viewer request its data sets, which reach
			// OnLocateDataSource.
			ReportViewer.LoadDocument ( document );
        }
        // Tests for a specified data source name, and provides the data.
        private void OnLocateDataSource(object sender, LocateDataSourceEventArgs args) {
			// Tests for a specified data source.
			if (args.DataSourceName == "DataSource1") {
				// Any other data source or data set name leaves args.Data unset.
				if (args.DataSetName == "DataSet1") { //会员分析一
					args.Data = load_data ();
				}
				if (args.DataSetName == "DataSet2") {
					args.Data = GetDateData ();
				}
			}
        }
		private object load_data()
		{
			var hcode = CommonEnums.ReportHotelCode;
			// The pickers are read through Dispatcher.Invoke, so this works even when the report
			// raises its data request on a thread other than the UI thread.
			this.Dispatcher.Invoke (new Action (() => {
				beginDate = this.BeginDate.SelectedValue;
				endDate = this.EndDate.SelectedValue;
			}), new object[]
			{
			});
		
			var ret = HotelConnect.QueryAnalysisByMemberRpt(new THAccounts() { _hotel_code = hcode, _consume_time = beginDate, _consume_time2 = endDate });
			// The raw rows are kept so that roomCount can be read from the first one.
			var dics = ret.ToList();
			var rptaccounts = GetAnalysisByGuestAccounts(ret);//报表账务

			// Rows with invoice state "2" stay out of both lists; HandleOrder folds them into
			// these lists instead.
			var normallist = rptaccounts.Where(x => x._invoic_state != "2").ToList();
			normallist = normallist.Where(y => y._main_mark != "1").ToList();//分房未结账部分
			var mainlist = rptaccounts.Where(x => x._main_mark == "1" && x._invoic_state != "2").ToList();//主单部分
			// HandleOrder edits normallist and mainlist in place, so it must run before they are
			// combined.
			HandleOrder(hcode, rptaccounts, normallist, mainlist);

			if (mainlist.Count > 0) {
				normallist.AddRange(mainlist);
			}
			List<TUOrderRela> reportdata = new List<TUOrderRela>();
            // Rows with a blank member level are dropped from the report.
            reportdata = normallist.Where(x => !string.IsNullOrWhiteSpace(x._standard_type)).ToList();
			List<CheckinAnalysisByMemberModel> result = new List<CheckinAnalysisByMemberModel>();

			int zfs = 0;
			if (dics.Count() > 0) {
				// zfs is the available room-night total; a null roomCount gives 0. If there are no
				// rows at all, zfs stays 0 and every rent rate is 0.
				zfs = Convert.ToInt32(dics.First()["roomCount"] ?? 0);
				if (zfs == 0) {
					int res = RoomConnect.SearchRRoom(new Model.RoomService.TRRoom {
						_hotel_code = hcode,
						_publish = 1
					}).Count();//房间数
					// Both pickers must hold a date here. For example, a range from midnight on
					// day 1 to 23:59:59 on day 3 has a difference of 2 whole days, giving 3 days;
					// with 50 published rooms, zfs is 150.
					zfs = ((endDate.Value - beginDate.Value).Days + 1) * res;
				}
			}

            // One model is built for each distinct member level, in first-seen order.
            var types = reportdata.Select(x => x._standard_type).Distinct().ToList();
            if(types.Count>0)
            {
                for (int i = 0; i < types.Count; i++)
                {
                    CheckinAnalysisByMemberModel model = new CheckinAnalysisByMemberModel();
                    model.MemberLevel = types[i];
                    model.ZFS = zfs;
                    model.Nights = Convert.ToSingle(reportdata.Where(x => x._standard_type == model.MemberLevel).Select(b => b._nights).Sum());//出租间夜数
                    // For example, 30 nights against zfs 150 gives 0.2.
                    model.RentRate = zfs == 0 ? 0 : (float)Math.Round(Convert.ToDouble(model.Nights / zfs), 4);//出租率
                    model.Revenues = Convert.ToSingle(reportdata.Where(x => x._standard_type == model.MemberLevel).Select(b => b._ff).Sum());//营业收入=>total
                    // For example, revenue 9000 over 30 nights gives 300.
                    model.AverageFJ = model.Nights==0? 0:(float)Math.Round(Convert.ToDouble(model.Revenues / model.Nights), 2);//平均价(含服务费)
                    result.Add(model);
                }
            }
			return result;
		}

		private object GetDateData()
		{
			this.Dispatcher.Invoke (new Action (() => {
				beginDate = this.BeginDate.SelectedValue;
				endDate = this.EndDate.SelectedValue;
			}), new object[]
			{
			});
			List<ReportDateModel> dateList = new List<ReportDateModel>();
			ReportDateModel model = new ReportDateModel();
			// An empty picker becomes DateTime.MinValue.
			model.StartTime = beginDate.GetValueOrDefault();
			model.EndTime = endDate.GetValueOrDefault();
			dateList.Add(model);
			return dateList;
		}

		/// <summary>
		/// 账务账单数据
		/// </summary>
		/// <returns></returns>
		public ObservableCollection<TUOrderRela> GetAnalysisByGuestAccounts(Dictionary<object, object>[] dic)
		{
			ObservableCollection<TUOrderRela> collectionOrders = new ObservableCollection<TUOrderRela>();
			try
			{
				// Each dictionary is one row. Known keys fill the matching field; unknown keys are
				// ignored, and absent keys leave the field at its default.
				for (int i = 0; i < dic.Count(); i++)
				{
					TUOrderRela entity = new TUOrderRela();
					foreach (var d in dic[i])
					{
						if (d.Key.ToString() == "hotel_code")//酒店编号
						{
							if (d.Value != null)
							{
								entity._hotelcode = d.Value == null ? "" : d.Value.ToString();
							}
						}
						else if (d.Key.ToString() == "no")//账单号
						{
							if (d.Value != null)
							{
								entity._order_no = d.Value == null ? "" : d.Value.ToString();
							}
						}
						else if (d.Key.ToString() == "money") //总计金额
						{
							// Convert.ToSingle turns null into 0, while a non-numeric value throws
							// and ends the loop through the catch below.
							entity._ff = Convert.ToSingle(d.Value);//总金额
						}
						else if (d.Key.ToString() == "nights") //间夜数
						{
							entity._nights = Convert.ToSingle(d.Value);//间夜数
						}
						else if (d.Key.ToString() == "rela_code") //关联号
						{
							if (d.Value != null)
							{
								entity._rela_code = d.Value == null ? "" : d.Value.ToString();
							}
						} 
						else if (d.Key.ToString() == "invoic_state") //结账状态
						{
							if (d.Value != null)
							{
								entity._invoic_state = d.Value.ToString();
							}
						}
						else if (d.Key.ToString() == "in_state")//入住类型
						{
							if (d.Value != null)
							{
								entity._in_state = d.Value == null ? "" : d.Value.ToString();
							}
						}
						else if (d.Key.ToString() == "main_mark")//是否主单
						{
							entity._main_mark = d.Value == null ? "" : d.Value.ToString();
						}
						else if (d.Key.ToString() == "group_mark")//分房标记
						{
							entity._group_mark = d.Value == null ? "" : d.Value.ToString();
						}
						else if (d.Key.ToString() == "related_order_no")//关联单号
						{
							entity._related_order_no = d.Value == null ? "" : d.Value.ToString();
						}
						else if (d.Key.ToString() == "type_name")//会员等级
						{
							entity._standard_type = d.Value == null ? "" : d.Value.ToString();
						}
					}
					collectionOrders.Add(entity);
				}
			}
			catch (Exception ex)
			{
				// After an exception, the rows converted so far are returned and the row being
				// built is lost.
				Console.WriteLine(ex.Message);
			}
			return collectionOrders; 
		}
		//查询客史表查到的客源，并做处理
		public void HandleOrder(string hcode, ObservableCollection<TUOrderRela> rptaccounts, List<TUOrderRela> normallist, List<TUOrderRela> mainlist)
		{
			// All orders, history orders and teams of the hotel are loaded without a date filter
			// and then matched in memory.
			var orderlist = UserConnect.LS_SearchUOrder(new Model.UserService.TUOrder() { _hotelcode = hcode }).ToList();
			var historylist = UserConnect.LS_SearchUHistoryOrder(new Model.UserService.TUHistoryOrder() { _hotelcode = hcode }).ToList();
			var teamlist = UserConnect.LS_SearchUTeam(new Model.UserService.TUTeam() { _hotelcode = hcode }).ToList();


			var checklist = rptaccounts.Where(x => x._invoic_state == "2").ToList();//结账部分
																				//入住类型 
			foreach (var item in normallist)
			{
				// In-state "3" rows are matched against current orders by order number, and "4"
				// rows against history by check-in number. Other states get no guest source.
				if (item._in_state == "3")
				{
					var order = orderlist.Where(x => x._order_no == item._order_no).FirstOrDefault();
					if (order != null)
					{
						item._guestsource = order._market_type;
					}
				}
				else if (item._in_state == "4")
				{
					var history = historylist.Where(x => x._checkinno == item._order_no).FirstOrDefault();
					if (history != null)
					{
						item._guestsource = history._market_type;
					}
				}
			}
			foreach (var tem in mainlist)
			{
				// Rows with main mark "1" take their guest source from the team with the same rela
				// code.
				var team = teamlist.Where(x => x._rela_code == tem._rela_code).FirstOrDefault();
				if (team != null)
				{
					tem._guestsource = team._market_type;
				}
			}
			//如果【账务表】中出现一张账单的多条记录，须将该账单的多条记录『分房数量』『分房间夜数』『分房房费金额』部分相加，累加到该账单号的一条记录中并且只统计一间房。例如：201709140200976账单中1201、1202、1203分房
			var normalca = checklist.Where(x => x._main_mark != "1").ToList();
			var maincheck = checklist.Where(x => x._main_mark == "1").ToList();
			foreach (var item in normalca)
			{
				// Each state-"2" row adds its nights and amount to the row whose order number
				// equals its related order number. When nothing matches, FirstOrDefault gives
				// null, Remove returns false, and the row is skipped.
				var check_in = normallist.Where(x => x._order_no == item._related_order_no).FirstOrDefault();
				if (normallist.Remove(check_in))
				{
					check_in._nights = check_in._nights + item._nights;
					check_in._ff = check_in._ff + item._ff;
					// Remove followed by Add moves the updated entry to the end of the list.
					normallist.Add(check_in);
				}
			}
			foreach (var item in maincheck)
			{
				// Main rows are folded the same way into mainlist.
				var check_main = mainlist.Where(x => x._order_no == item._related_order_no).FirstOrDefault();
				if (mainlist.Remove(check_main))
				{
					check_main._nights = check_main._nights + item._nights;
					check_main._ff = check_main._ff + item._ff;
					mainlist.Add(check_main);
				}
			}
		}
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			Load_Report();
		}

		private void Export_Button_Click(object sender, RoutedEventArgs e) {
			try {
				System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
				// Biff8 below selects the legacy binary Excel format, which matches the .xls
				// filter.
				saveFileDialog1.Filter = "*.xls|.xls";
				saveFileDialog1.FileName ="会员入住分析表";
				if (saveFileDialog1.ShowDialog () == System.Windows.Forms.DialogResult.OK) {
					// Excel格式导出的配置参数
					GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionSettings settings = new 
						GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionSettings ();
					// 设置是否导出多个worksheet，此处为否
					settings.FileFormat = GrapeCity.ActiveReports.Export.Excel.Page.FileFormat.Biff8;
					settings.MultiSheet = false;
					// 实例化导出类
					GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension excelExport = new 
						GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension ();
					// The chosen path is split into its parent folder and base file name for the
					// stream provider.
					GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider streamlProv = new 
						GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider (new DirectoryInfo (saveFileDialog1.FileName).Parent, Path.GetFileNameWithoutExtension (new DirectoryInfo (saveFileDialog1.FileName).Name));
					//     GetRenderingExtension()：获取导出类的方法
					// GetSettings() : 获取导出格式的配置参数的方法
					document.Render( excelExport, streamlProv, settings.GetSettings() );
					System.Windows.MessageBox.Show ("文件已经成功导出！");
				}
			} catch (Exception) {
				System.Windows.MessageBox.Show ("导出文件错误请检查相关设置！");
			}
		}
	}
}
