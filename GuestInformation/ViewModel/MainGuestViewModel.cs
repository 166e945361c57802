/*
 * Backs a guest-records screen. It loads a page of guests filtered by SearchText, wraps each
 * TUGuest in a GuestModel, and keeps them in GuestInfoObc. It also offers search, paging,
 * reloading one guest, clearing the blacklist flag, a room-consumption lookup and two Excel
 * exports. GetGuest, ExcuteSearchCommands and SearchPages all send SearchText as the _spell
 * filter, replace Page, and then rebuild GuestInfoObc from Page.List. GetRoomConsume fills
 * HistoryOrderObc, which ExportNPOI later writes out. Whether the current user's _hotel_code is
 * empty decides which query family runs and whether a hotel column is exported.
 */
using Common;
using Common.Command;
using Common.Event;
using Common.Utils;
using Common.ViewModelBase;
using Microsoft.Practices.Prism.Commands;
using Model;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace GuestInformation.ViewModel
{
    /// <summary>
    /// The setters of Page, GuestInfoObc and HistoryOrderObc raise PropertyChanged by name, so
    /// bindings follow each replacement of the whole object.
    /// </summary>
    public class MainGuestViewModel : BaseViewModel
    {
        public MainGuestViewModel()
        {
            DisPlayName = "客人档案";
            // The first load starts at once, while SearchText is still null, so the first page is
            // requested with no spell filter.
            Refresh();
        }

        public void Refresh()
        {
            GetGuest();
        }

        /// <summary>
        /// 获取客人数据
        /// </summary>
        private void GetGuest()
        {
            // IsBusy is set before the load starts and is cleared only by the completion delegate,
            // which is passed as the second argument to LoadData.
            IsBusy = true;
            AsyncLoadData asyncLoadData = new AsyncLoadData();
            asyncLoadData.LoadData(() =>
            {
                TUGuest tuGuest = new TUGuest()
                {
                    _spell = SearchText
                };
                // The paging constants fix the request to Constants.PageIndex and
                // Constants.Pagesize, not to the page the user last chose through SearchPage.
                Page = UserConnect.SearchUGuestPage(tuGuest, new PageUtil()
                {
                    _pageIndex = Constants.PageIndex,
                    _pagesize = Constants.Pagesize
                });
                // The collection is cleared and refilled rather than replaced, so views bound to
                // GuestInfoObc keep the same instance.
                GuestInfoObc.Clear();
                foreach (TUGuest item in Page.List)
                {
                    GuestModel gModel = new GuestModel();
                    gModel.TuGuest = item;
                    GuestInfoObc.Add(gModel);
                }
            }, () =>
            {
                IsBusy = false;
            });
        }

        /// <summary>
        /// 刷新一个指定的客人    活用GuestModel工具，方便刷新单个客人，减少数据的再次查询
        /// </summary>
        /// <param name="guestModel"></param>
        public void RefreshSpecifiyGuest(GuestModel guestModel)
        {
            // The guest is looked up again by _id, and selected fields are copied into the
            // existing TUGuest. The row object bound in the grid stays the same, and no page
            // reload is needed.
            ObservableCollection<TUGuest> guests = UserConnect.SearchUGuest(new TUGuest
            {
                _id = guestModel.TuGuest._id
            });
            // If no guest comes back, the model is left as it was. Only these eleven fields are
            // copied, so fields such as _black_time and _black_creater keep their old values.
            if (guests.Count > 0)
            {
                guestModel.TuGuest._name = guests[0]._name;
                guestModel.TuGuest._mobile = guests[0]._mobile;
                guestModel.TuGuest._need = guests[0]._need;
                guestModel.TuGuest._sex = guests[0]._sex;
                guestModel.TuGuest._birthday = guests[0]._birthday;
                guestModel.TuGuest._weixin = guests[0]._weixin;
                guestModel.TuGuest._qq = guests[0]._qq;
                guestModel.TuGuest._black = guests[0]._black;
                guestModel.TuGuest._black_reason = guests[0]._black_reason;
                guestModel.TuGuest._remark = guests[0]._remark;
                guestModel.TuGuest._address = guests[0]._address;
            }

        }

        /// <summary>
        /// 更改单个客人信息（黑名单）
        /// </summary>
        /// <param name="tuGuest"></param>
        /// <returns></returns>
        public bool UpdateGuestInfoB(TUGuest tuGuest)
        {
            #region 异常判断

            // The argument is used only for its _id. The stored record is fetched and replaces the
            // parameter, so the update writes the server copy rather than any edits made on the
            // argument.
            ObservableCollection<TUGuest> tuguest = UserConnect.SearchUGuest(new TUGuest()
            {
                _id = tuGuest._id
            });
            if (tuguest.Count > 0)
            {
                tuGuest = tuguest[0];
            }
            else
            {
                // For a missing guest, Constants.NOTFINDGUEST is shown and false is returned
                // without calling the update.
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = Constants.NOTFINDGUEST
                });
                return false;
            }
            #endregion
            // Convert.ToInt16(false) is 0, which takes the guest off the blacklist. The reason and
            // creator are emptied, and the time is stamped from the local clock.
            tuGuest._black = Convert.ToInt16(false);
            tuGuest._black_reason = "";
            tuGuest._black_time = DateTime.Now;
            tuGuest._black_creater = "";
            bool flag = UserConnect.UpdateUGuest(tuGuest, null, true);
            // The outcome is shown to the user in both cases and is also returned, so a caller can
            // refresh the row only on true.
            if (flag == false)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = Constants.ERROR0
                });
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs()
                {
                    Message = Constants.SUCCESS
                });
            }
            return flag;
        }

        /// <summary>
        /// 客人客房消费情况
        /// </summary>
        /// <param name="guestModel"></param>
        public void GetRoomConsume(GuestModel guestModel)
        {
            // These empty defaults are overwritten in both branches below.
            TRRoom[] tRRooms = new TRRoom[] { };
            ObservableCollection<TRHourRoom> hroom = new ObservableCollection<TRHourRoom>();
            ObservableCollection<TRSpecialRoom> sroom = new ObservableCollection<TRSpecialRoom>();
            // A user with an empty _hotel_code gets the LS_ variant of every query. CreateDic
            // makes the same test to add the hotel column, so the two checks must stay in step.
            if (string.IsNullOrEmpty(((THUser)User.GetUser())._hotel_code))
            {
                guestModel.HistoryOrderObc = UserConnect.LS_SearchUHistoryOrder(new TUHistoryOrder
                {
                    _member_code = guestModel.TuGuest._archives_no
                });
                tRRooms = RoomConnect.LS_SearchRRoom(new TRRoom());//房间数据
                hroom = RoomConnect.LS_SearchRHourRoom(new TRHourRoom());
                sroom = RoomConnect.LS_SearchRSpecialRoom(new TRSpecialRoom());
            }
            else
            {
                guestModel.HistoryOrderObc = UserConnect.SearchUHistoryOrder(new TUHistoryOrder
                {
                    _member_code = guestModel.TuGuest._archives_no
                });
                tRRooms = RoomConnect.SearchRRoom(new TRRoom());//房间数据
                hroom = RoomConnect.SearchRHourRoom(new TRHourRoom());
                sroom = RoomConnect.SearchRSpecialRoom(new TRSpecialRoom());
            }

            // Each history order is rewritten in place. _room_code is resolved to a room number,
            // and the _standard code is replaced by a display name from the table that matches
            // _standard_type.
            foreach (TUHistoryOrder his in guestModel.HistoryOrderObc)
            {
                // Rooms are matched in memory against the full room list fetched once above. An
                // order whose room is not found keeps _roomno unchanged.
                TRRoom tROOM = tRRooms.FirstOrDefault(x => x._room_code == his._room_code);
                if (tROOM != null)
                {
                    string roomno = tROOM._room_no;
                    his._roomno = roomno;
                }
                switch (his._standard_type)
                {
                    // Type 1 queries HotelConnect once per order, while types 2 and 3 search the
                    // lists already loaded, and any other type keeps the raw code. For example, an
                    // order with _standard_type "2" whose _standard equals an hour room's _z_code
                    // ends up with that room's _z_name.
                    case "1"://根据不同的类型查询不同的表
                        THStandard tHStandard = HotelConnect.SearchHStandard(new THStandard() { _standard_code = his._standard }).FirstOrDefault();
                        if (tHStandard != null)
                        {
                            string standard_name = tHStandard._standard_name;
                            his._standard = standard_name;
                        }
                        break;
                    case "2":
                        TRHourRoom hourRoom = hroom.FirstOrDefault(x => x._z_code == his._standard);
                        if (hourRoom != null)
                        {
                            string hourname = hourRoom._z_name;
                            his._standard = hourname;
                        }
                        break;
                    case "3":
                        TRSpecialRoom specialRoom = sroom.FirstOrDefault(x => x._plan_code == his._standard);
                        if (specialRoom != null)
                        {
                            string specialname = specialRoom._planname;
                            his._standard = specialname;
                        }
                        break;
                    default:
                        break;
                }
            }
            // The view model's HistoryOrderObc now points at this guest's collection, so
            // ExportNPOI exports the orders of the last guest passed here.
            HistoryOrderObc = guestModel.HistoryOrderObc;
        }

        private ICommand _searchCommand;

        public ICommand SearchCommand
        {
            // The command is created once and cached. Its can-execute check is IsSearch, which
            // returns true, so search is never disabled.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand((param) => ExcuteSearchCommand(), (param) => IsSearch)); }
        }

        /// <summary>
        /// 打开新线程处理查询任务
        /// </summary>
        public void ExcuteSearchCommand()
        {
            // The query runs on a new thread so the UI is not held up while it waits for the
            // server.
            System.Threading.Thread thread = new Thread(ExcuteSearchCommands);
            thread.Start();
        }

        /// <summary>
        /// 确认是否可导出
        /// </summary>
        public bool IsExport
        {
            get
            {
                return true;
            }
        }

        public bool IsSearch
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 查询客人信息
        /// </summary>
        public void ExcuteSearchCommands()
        {
            TUGuest tuGuest = new TUGuest()
            {
                _spell = SearchText
            };
            // The fetch and the Page assignment run on the worker thread. Only the GuestInfoObc
            // rebuild goes through the dispatcher, because WPF expects a bound
            // ObservableCollection to be changed on its UI thread.
            Page = UserConnect.SearchUGuestPage(tuGuest, new PageUtil()
            {
                _pageIndex = Constants.PageIndex,
                _pagesize = Constants.Pagesize
            });
            // Invoke waits until the UI thread has run the rebuild, so the worker thread ends only
            // after the list is refilled.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                GuestInfoObc.Clear();
                foreach (TUGuest item in Page.List)
                {
                    GuestModel guest = new GuestModel();
                    guest.TuGuest = item;
                    GuestInfoObc.Add(guest);
                }
            }));
        }

        DataPage<TUGuest> _page;
        /// <summary>
        /// 底部分页查询
        /// </summary>
        public DataPage<TUGuest> Page
        {
            get
            {
                // Page is created lazily, so bindings and reads of Page.List see an empty page
                // instead of null before the first query.
                if (_page == null)
                {
                    _page = new DataPage<TUGuest>();
                }
                return _page;
            }
            set
            {
                _page = value;
                RaisePropertyChanged("Page");
            }
        }

        public void ExportNPOI()
        {
            ExportToExcelByNPOI<TUHistoryOrder, List<TUHistoryOrder>> exportHelper = new ExportToExcelByNPOI<TUHistoryOrder, List<TUHistoryOrder>>();
            // The export goes ahead only when SetSavePath returns true.
            bool exported = exportHelper.SetSavePath("客人客房消费");
            if (exported)
            {
                //将数据放到属性里面
                exportHelper.dataToExport = HistoryOrderObc.ToList();
                // The keys are TUHistoryOrder property names, each paired with its column header
                // text.
                exportHelper.customExportData = CreateDic();
                exportHelper.GenerateExcel(DataTransformFunc);
            }
        }

        private Dictionary<string, string> CreateDic()
        {
            Dictionary<string, string> dicTitle = new Dictionary<string, string>();
            dicTitle.Add("_name", "姓名");
            dicTitle.Add("_idnumber", "证件号");
            if (string.IsNullOrEmpty(((THUser)User.GetUser())._hotel_code))
            {
                // This column is added only for users without a _hotel_code, which matches the LS_
                // branch of GetRoomConsume.
                dicTitle.Add("_hotelcode", "消费酒店");
            }
            dicTitle.Add("_roomno", "房号");
            dicTitle.Add("_checkintime", "到店");
            dicTitle.Add("_out_time", "离店");
            dicTitle.Add("_days", "天数");
            dicTitle.Add("_standard", "入住标准");
            dicTitle.Add("_roomcharge", "房费");
            dicTitle.Add("_other", "其他消费");
            dicTitle.Add("_remark", "备注");

            return dicTitle;
        }
        /// <summary>
        /// Every value is passed through unchanged, so the history export converts no field.
        /// </summary>
        private object DataTransformFunc(string name, object value)
        {
            object newObj = null;

            //可以在服务端里面直接查询名称转换后的值
            newObj = value;
            return newObj;
        }



        /// <summary>
        /// The requested index and size are stored in fields and the query is rerun, so SearchPages
        /// uses the most recent pair. Unlike the other two loaders, this runs synchronously on the
        /// caller's thread.
        /// </summary>
        public void SearchPage(int pageIndex, int pageSize)
        {
            _pageI = pageIndex;
            _pageSize = pageSize;
            SearchPages();
        }
        /// <summary>
        /// Both fields stay 0 until SearchPage sets them.
        /// </summary>
        int _pageI;
        int _pageSize;

        /// <summary>
        /// 指定页的查询
        /// </summary>
        public void SearchPages()
        {
            TUGuest tuGuest = new TUGuest()
            {
                _spell = SearchText
            };
            Page = UserConnect.SearchUGuestPage(tuGuest, new PageUtil()
            {
                _pageIndex = _pageI,
                _pagesize = _pageSize,
            });
            // GuestInfoObc is refilled from the new Page in the same way as in GetGuest, on
            // whatever thread called SearchPage.
            GuestInfoObc.Clear();
            foreach (TUGuest item in Page.List)
            {
                GuestModel guest = new GuestModel();
                guest.TuGuest = item;
                GuestInfoObc.Add(guest);
            }
        }

        private string _searchText;

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged("SearchText");
            }
        }

        private ObservableCollection<GuestModel> _guestInfoObc;

        public ObservableCollection<GuestModel> GuestInfoObc
        {
            get
            {
                // The collection is created lazily, so callers that clear and add to it never meet
                // null.
                if (_guestInfoObc == null)
                {
                    _guestInfoObc = new ObservableCollection<GuestModel>();
                }
                return _guestInfoObc;
            }
            set
            {
                _guestInfoObc = value;
                RaisePropertyChanged("GuestInfoObc");
            }
        }

        private ObservableCollection<TUHistoryOrder> _historyOrderObc;

        /// <summary>
        /// 客人客房消费
        /// </summary>
        public ObservableCollection<TUHistoryOrder> HistoryOrderObc
        {
            get
            {
                // This default empty collection is replaced by the guest's own collection when
                // GetRoomConsume runs.
                if (_historyOrderObc == null)
                {
                    _historyOrderObc = new ObservableCollection<TUHistoryOrder>();
                }
                return _historyOrderObc;
            }
            set
            {
                _historyOrderObc = value;
                RaisePropertyChanged("HistoryOrderObc");
            }
        }

        public DelegateCommand<object> ExportCommand
        {
            get
            {
                // A new DelegateCommand is built on every get, and its can-execute check is
                // CanExecExport.
                return new DelegateCommand<object>(ExecExport, CanExecExport);
            }
        }
        void ExecExport(object o)
        {
            ExportData();
        }
        private void ExportData()
        {
            // Guest records are exported with the headers from CreateDic_Guest.
            // DataTransformFunc_Guest turns _black and _sex into text.
            ExportToExcelByNPOI<TUGuest, List<TUGuest>> exportHelper = new ExportToExcelByNPOI<TUGuest, List<TUGuest>>();
            bool exported = exportHelper.SetSavePath("客人信息查询");
            if (exported)
            {
                //将数据放到属性里面
                exportHelper.dataToExport = CreateExportDataSoure();
                exportHelper.customExportData = CreateDic_Guest();
                exportHelper.GenerateExcel(DataTransformFunc_Guest);
            }
        }
        private object DataTransformFunc_Guest(string name, object value)
        {
            object newObj = null;

            #region 数据转换

            // A _black value of 1 prints 是, and anything else, including null, prints 否. For _sex,
            // 1 prints 男 and 2 prints 女, while any other short leaves the cell null. Both casts
            // expect the value to be a boxed short.
            switch (name)
            {
                case "_black":
                    if (value != null && (short)value == 1)
                    {
                        newObj = "是";
                    }
                    else
                    {
                        newObj = "否";
                    }
                    break;
                case "_sex":
                    if ((short)value == 1)
                    {
                        newObj = "男";
                    }
                    else if ((short)value == 2)
                    {
                        newObj = "女";
                    }
                    break;
                default:
                    // Every other column is written with its value as it stands.
                    newObj = value;
                    break;
            }

            #endregion

            return newObj;
        }
        private Dictionary<string, string> CreateDic_Guest()
        {
            // Each key is a TUGuest property name, and its value is the header text for that
            // column.
            Dictionary<string, string> dicTitle = new Dictionary<string, string>()
            {
                {"_name","姓名" },
                {"_sex","性别" },
                {"_mobile","手机" },
                {"_address","地址" },

                {"_need","特殊要求" },
                {"_birthday","出生日期" },
                {"_weixin","微信" },
                {"_qq","QQ" },
                {"_black","是否黑名单" },

                {"_black_reason","黑名单理由" },
                {"_remark","备注" }
            };
            return dicTitle;
        }

        /// <summary>
        /// 创建导出数据源(查询所有数据)
        /// </summary>
        /// <returns></returns>
        private List<TUGuest> CreateExportDataSoure()
        {
            List<TUGuest> dataSource = new List<TUGuest>();
            // With a search text, only the rows already in Page.List are exported, so at most one
            // page of results. With an empty text, every guest is fetched through an unfiltered
            // SearchUGuest call.
            if (!string.IsNullOrEmpty(this.SearchText))
            {
                for (int i = 0; i < Page.List.Count(); i++)
                {
                    dataSource.Add(Page.List[i]);
                }
            }
            else
            {
                var iQueryHistory = UserConnect.SearchUGuest(new TUGuest());
                dataSource = iQueryHistory.ToList<TUGuest>();
            }

            return dataSource;
        }

        private bool CanExecExport(object o)
        {
            // Export is always enabled.
            return true;
        }
    }
}
