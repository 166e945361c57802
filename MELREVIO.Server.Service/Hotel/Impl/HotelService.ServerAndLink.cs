/*
 * Queues outbound data uploads as XML records, and keeps the local server in either single-hotel
 * or chain mode, alongside thin pass-throughs for sync, backup and server time. SaveHXmlUpdown is
 * the shared sink: it wraps a fragment built by the XML-upload business layer in an <upload>
 * envelope and stores it as a THXmlUpdown row. action() picks "1" when no matching record of a
 * business type exists yet and "3" when one does. HotelRegisterCodes and HotelRegisterCodes_JH
 * register through the register-code service and, on success, start a background thread running
 * SaveXmlBasebussinesss. That method obtains a remote hotel code when none is stored, then queues
 * hotel, member-type, room, reservation, order and member records in a fixed order. SetLinkOrHotel
 * and IsSingleToLink compare the link row's Islink flag with the Setings node of
 * DATA\LinkHotel.xml, and SetLinkOrHotel updates hotel, user, link and member-type rows to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using MELREVIO.Server.Common;
using MELREVIO.Server.Common.Utils;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.RegisterCode;
using MELREVIO.Server.WebService;
using log4net;
using Constants = MELREVIO.Server.Common.Constants;
using MelrevioService = MELREVIO.Server.WebService.MelrevioService;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    /// <summary>
    /// HotelService
    /// </summary>
	public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService, IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
	{
        #region IGetServerTime 成员
        #region 保存，修改上传的xml
        /// <summary>
        /// 保存，修改上传的xml
        /// </summary>
        public void SaveHXmlUpdown(THXmlUpdown hXmlUpdown, BusinessType yt, string action, string whereid, string whereparame1, string whereparame2, string islink)
		{
			// Every exception from validation or the business layer is caught below and only
			// logged, so callers such as SetLinkOrHotel and SaveXmlBasebussinesss never learn that
			// a record was not queued.
			try
			{
				// Flag and Num are reset to 0 on the passed object itself, and Yt is overwritten
				// with the enum's integer value as text, so whatever Yt action() left on a shared
				// THXmlUpdown is replaced here before saving.
				hXmlUpdown.Flag = 0;
				hXmlUpdown.Num = 0;
				hXmlUpdown.Yt = Convert.ToString(((int)yt));

                // Only records of type 连锁酒店组集成 skip the two-code check; every other type needs
                // both the local and the remote hotel code, and an empty one throws into the catch
                // below, which logs it and queues nothing.
                if (yt != BusinessType.连锁酒店组集成)
				{
					if (String.IsNullOrEmpty(hXmlUpdown.Hotelcode) || String.IsNullOrEmpty(hXmlUpdown.QlyHotelcode))
					{
						if (String.IsNullOrEmpty(hXmlUpdown.Hotelcode))
						{
							throw new Exception("千里眼上传时本地宾馆代码不能为空，必填");
						}
						if (String.IsNullOrEmpty(hXmlUpdown.QlyHotelcode))
						{
							throw new Exception("千里眼上传时千里眼宾馆代码不能为空，必填");
						}
					}
					else
					{
						//添加的时候先把先把千里眼宾馆代码添加
						whereid = whereid.Replace("，", ",");
						// whereid has already had full-width commas turned into ASCII commas, so
						// an id list given as "12，15" reaches SaveHXml as "12,15".
						string body = string.Empty;
						// The envelope is built as text: the XML declaration, an <upload> root, an
						// optional <hotelCode> element holding the remote code in CDATA, then an
						// <objs> wrapper that the business fragment fills.
						string _strxml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><upload>";
						body = @"<hotelCode><![CDATA[" + hXmlUpdown.QlyHotelcode + @"]]></hotelCode>";
						// Because && binds tighter than ||, the hotelCode element is dropped when
						// yt is 连锁酒店站点 whatever the action, or when action is "1" with yt 连锁酒店组集成;
						// inside this branch yt is never 连锁酒店组集成, so only the 连锁酒店站点 case can
						// apply.
						if (action.Equals("1") && yt.Equals(BusinessType.连锁酒店组集成) || yt.Equals(BusinessType.连锁酒店站点))
						{
							body = string.Empty;
						}
						_strxml += body;
						_strxml += "<objs>";
						// SaveHXml produces the inner object XML from the where arguments and
						// islink; an empty or null result means nothing to upload, and then no
						// THXmlUpdown row is written at all.
						string resultxml = BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.SaveHXml(hXmlUpdown, yt, action, whereid, whereparame1, whereparame2, islink);
						if (!string.IsNullOrEmpty(resultxml))
						{
							_strxml += resultxml;
							_strxml += "</objs></upload>";
							// Example: remote code Q and fragment F give SXml <?xml version="1.0"
							// encoding="UTF-8"?><upload><hotelCode><![CDATA[Q]]></hotelCode><objs>F</objs></upload>.
							hXmlUpdown.SXml = _strxml;
							BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(hXmlUpdown);
						}
					}
				}
				else
				{
					//添加的时候先把先把千里眼宾馆代码添加
					whereid = whereid.Replace("，", ",");
					// This branch repeats the envelope steps for 连锁酒店组集成 without requiring either
					// hotel code, which lets SaveXmlBasebussinesss queue the group record while
					// QlyHotelcode is still empty.
					string body = string.Empty;
					string _strxml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><upload>";
					body = @"<hotelCode><![CDATA[" + hXmlUpdown.QlyHotelcode + @"]]></hotelCode>";
					// With yt fixed to 连锁酒店组集成 here, the hotelCode element is omitted exactly when
					// action is "1"; for action "3" it is kept even if QlyHotelcode is empty,
					// giving an empty CDATA section.
					if (action.Equals("1") && yt.Equals(BusinessType.连锁酒店组集成) || yt.Equals(BusinessType.连锁酒店站点))
					{
						body = string.Empty;
					}
					_strxml += body;
					_strxml += "<objs>";
					string resultxml = BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.SaveHXml(hXmlUpdown, yt, action, whereid, whereparame1, whereparame2, islink);
					if (!string.IsNullOrEmpty(resultxml))
					{
						_strxml += resultxml;
						_strxml += "</objs></upload>";
						hXmlUpdown.SXml = _strxml;
						BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(hXmlUpdown);
					}
				}

			}
			catch (Exception ex)
			{
                // Only the business type and the exception message are logged, not the stack
                // trace.
                log.Error("千里眼保存数据上传失败:业务为" + yt.ToString() + ex.Message);
			}
		}
		#endregion

		#region 修改THXmlUpdown
		/// <summary>
		/// 修改THXmlUpdown
		/// </summary>
		public string UpdateHXmlUpdown(THXmlUpdown hXmlUpdown)
		{
			try
			{
				// Returns Constants.SUCCESS when the business layer reports true and
				// Constants.ERROR0 when it reports false; exceptions are rethrown as a plain
				// Exception carrying only the original message.
				bool resuly = BusinessDataAccessFacade.BusinessFacade.HXmlUpdownBusiness.UpdateHXmlUpdown(hXmlUpdown);
				return resuly ? Constants.SUCCESS : Constants.ERROR0;
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
    
		#endregion

		#region 修改购物车状态
		/// <summary>
		/// 修改购物车状态
		/// </summary>
		public string SaveYserverClicent(THYserverClicent obj)
		{
			// Common.User.GetUser() is called outside the try block, so a failure there reaches
			// the caller unwrapped.
			string hotelCode = Common.User.GetUser().HotelCode;
			try
			{
				// Same result mapping as UpdateHXmlUpdown: true from SaveHYserverClicent gives
				// Constants.SUCCESS, false gives Constants.ERROR0.
				bool resuly = BusinessDataAccessFacade.BusinessFacade.HYserverClicentBusiness.SaveHYserverClicent(obj);
				return resuly ? Constants.SUCCESS : Constants.ERROR0;
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
		#endregion

		/// <summary>
		/// Returns the server's local clock, not UTC, so clients see the time in the server's time
		/// zone.
		/// </summary>
		public DateTime GetDateTime()
		{
			return System.DateTime.Now;
		}

		#region 千里眼和服务端交互接口
		/// <summary>
		/// 千里眼和服务端交互接口
		/// </summary>
		public string HotelRegisterCodes(THHotel thhotel)
		{
			// The result string comes straight from the register-code service; only an exact match
			// with Constants.SUCCESS triggers the background upload, and any other value is
			// returned unchanged.
			string result = string.Empty;
			IRegisterCodeService _code;
			try
			{
				// The register-code service is looked up by name on every call rather than held in
				// a field.
				_code = SpringContextHolder<IRegisterCodeService>.GetObject("RegisterCodeService");
				result = _code.HotelRegisterCodes(thhotel);
				if (result.Equals(Constants.SUCCESS))
				{
					//上传基础数据到千里眼
					new Thread(() =>
					{
						try
						{
							// SaveXmlBasebussinesss runs on its own thread so the registration
							// reply returns without waiting for the upload queue to be filled; its
							// exceptions are caught here and logged because nothing awaits this
							// thread.
							SaveXmlBasebussinesss(thhotel);
						}
						catch (Exception ex)
						{
							log.Error("上传基础数据到千里眼出错:" + ex.Message);
						}

					})
					{
						// IsBackground lets the process exit without waiting for this thread; its
						// name is left empty.
						Name = "",
						IsBackground = true
					}.Start();

				}
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}

			return result;
		}

        #region 1.1版本接口
        /// <summary>
        /// Variant of HotelRegisterCodes that first reconciles chain or single-hotel state with
        /// SetLinkOrHotel, then registers through HotelRegisterCodes_JH, and starts the upload only
        /// when the caller's THHotel has no remote hotel code yet.
        /// </summary>
        public string HotelRegisterCodes_JH(THHotel thhotel)
        {
            string result = string.Empty;
            IRegisterCodeService _code;
            try
            {
                // SetLinkOrHotel runs before registration and logs rather than throws, so a
                // failure inside it does not stop registration.
                this.SetLinkOrHotel(thhotel);
                _code = SpringContextHolder<IRegisterCodeService>.GetObject("RegisterCodeService");
                result = _code.HotelRegisterCodes_JH(thhotel);
                // The QlyHotelCode check uses the incoming object; SaveXmlBasebussinesss later
                // checks the code stored in the hotel row and queues nothing if that one is set.
                if (result.Equals(Constants.SUCCESS) && string.IsNullOrEmpty(thhotel.QlyHotelCode))
                {
                    //上传基础数据到千里眼
                    new Thread(() =>
                    {
                        SaveXmlBasebussinesss(thhotel);

                    })
                    {
                        // Background thread, so process shutdown does not wait for the upload to
                        // finish.
                        Name = "上传基础数据(实际操作)子线程",
                        IsBackground = true
                    }.Start();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return result;
        }
        #endregion
        #endregion
        #region 上传 上次保存的基础数据到千里眼
        /// <summary>
        /// 上传 上次保存的基础数据到千里眼
        /// </summary>
        private void SetLinkOrHotel(THHotel u_hotelcode)
        {
            //对本地本本的判断
            try
            {
                // The link service is resolved by the name "HotelService"; First() throws when no
                // link row exists, and that exception lands in the catch at the end, which only
                // logs it.
                IHLinkService service = SpringContextHolder<IHLinkService>.GetObject("HotelService");
                THLink link1 = service.SearchHLink_server(new THLink()).First();
                // islink is the stored chain flag, later compared as text with the Setings node; a
                // null value formats as an empty string, which never equals "0" or "1".
                int? islink = link1.Islink;
                // The wanted chain setting is read from DATA\LinkHotel.xml under the application
                // base directory; if the file is absent, the method turns chain mode off.
                string xmlPath = AppDomain.CurrentDomain.BaseDirectory + "\\DATA\\LinkHotel.xml";
                // t_Hxml carries the hotel's local and remote codes and is reused as the template
                // for every record this method queues.
                THXmlUpdown t_Hxml = new THXmlUpdown()
                    {

                        Hotelcode = u_hotelcode.HotelCode,
                        QlyHotelcode = u_hotelcode.QlyHotelCode

                    };
                IUserService usrservice = SpringContextHolder<IUserService>.GetObject("HotelService");
                // Member types are loaded for this hotel code; First() below throws if there are
                // none, which also ends the method through the catch.
                List<TUMemberType> listmt = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType() { HotelCode = u_hotelcode.HotelCode }, string.Empty);
                #region 计算 占用站点数量

                string linkcode = listmt.First().LinkCode;
                // When the first member type has no LinkCode, member types are updated with the
                // link row's current LinkCode before any chain change, whether or not chain mode
                // is on.
                if (string.IsNullOrEmpty(linkcode))
                {
                    BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.UpdateMemberTypeByLink(new TUMemberType()
                           {
                               LinkCode = link1.LinkCode
                           });
                }

                #endregion

                if (File.Exists(xmlPath))
                {
                    //更新连锁信息
                    XmlFiles fls = new XmlFiles(xmlPath);
                    // With a remote hotel code, the change is also queued for upload, and only
                    // when the stored flag differs from the file; without one, the rows are
                    // updated on every call and nothing is queued.
                    if (!string.IsNullOrEmpty(u_hotelcode.QlyHotelCode))
                    {
                        // Example: Islink 0 with Setings "1" enters and switches to chain; Islink
                        // 1 with Setings "1" is skipped; a null Islink always enters.
                        if (!islink.HasValue || !islink.ToString().Equals(fls.GetNodeValue("//Setings")))
                        {
                            // Yt is set on the template, though SaveHXmlUpdown sets it again from
                            // its own argument.
                            t_Hxml.Yt = Convert.ToString((int)BusinessType.连锁酒店组集成);
                            if (fls.GetNodeValue("//Setings") == "1")
                            {
                                #region 设置为连锁
                                string guid = Guid.NewGuid().ToString();
                                // A LinkCode shorter than 32 characters is replaced by "Link" plus
                                // a new GUID in its 36-character default format, giving 40
                                // characters, so a code produced here is never replaced a second
                                // time.
                                if (link1.LinkCode.Length < 32)
                                {
                                    link1.LinkCode = "Link" + guid;
                                    IHotelService h_service = SpringContextHolder<IHotelService>.GetObject("HotelService");
                                    // The new LinkCode is pushed in turn to the hotel, user, link
                                    // and member-type stores, each through an object whose only
                                    // set field is LinkCode.
                                    h_service.UpdateHHotel_Server(new THHotel()
                                    {
                                        LinkCode = link1.LinkCode

                                    });
                                    usrservice.UpdateHUser_server(new THUser()
                                    {
                                        LinkCode = link1.LinkCode
                                    });
                                    // link1.Islink is set only in memory; the link row's flag is
                                    // written by the UpdateHLink_server call further down.
                                    link1.Islink = 1;
                                    service.UpdateHlink_servers(new THLink()
                                    {
                                        LinkCode = link1.LinkCode

                                    });
                                    //更新会员等级表
                                    BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.UpdateMemberTypeByLink(new TUMemberType()
                                    {
                                        LinkCode = link1.LinkCode
                                    });
                                }
                                // Uploads are queued with action "3" and islink "1". The group
                                // record goes first. Then comes one record per member type,
                                // carrying the LinkCode as whereparame2. Last is the 连锁酒店站点
                                // record, whose envelope has no hotelCode element.
                                SaveHXmlUpdown(t_Hxml, BusinessType.连锁酒店组集成, "3", string.Empty, string.Empty, string.Empty, "1");//修改连锁酒店集团信息
                                #region 会员等级表
                                foreach (var item in listmt)
                                {
                                    SaveHXmlUpdown(t_Hxml, BusinessType.会员等级表, "3", item.Id.ToString(), string.Empty, link1.LinkCode, "1");//会员等级表
                                }
                                #endregion
                                SaveHXmlUpdown(t_Hxml, BusinessType.连锁酒店站点, "3", string.Empty, string.Empty, string.Empty, "1");
                                // Only the user object with UserId "admin" is given IsLink 1 here,
                                // while the off branches pass IsLink 0 with no UserId.
                                usrservice.UpdateHUser_server(new THUser()
                                {
                                    IsLink = 1,
                                    UserId = "admin"

                                });
                                // UseDueTime and ServerDueTime are passed back unchanged from the
                                // row read at the start, alongside the new flag.
                                service.UpdateHLink_server(new THLink()
                                {
                                    Islink = 1,
                                    UseDueTime = link1.UseDueTime,
                                    ServerDueTime = link1.ServerDueTime

                                });
                                #endregion
                            }
                            else
                            {
                                #region 撤销连锁
                                // When leaving chain mode, a group record with empty islink is
                                // queued only if the stored flag was 1.
                                if (islink == 1)
                                {
                                    SaveHXmlUpdown(t_Hxml, BusinessType.连锁酒店组集成, "3", string.Empty, string.Empty, string.Empty, string.Empty);//修改连锁酒店集团信息
                                }
                                usrservice.UpdateHUser_server(new THUser()
                                {
                                    IsLink = 0

                                });
                                service.UpdateHLink_server(new THLink()
                                {
                                    Islink = 0,
                                    UseDueTime = link1.UseDueTime,
                                    ServerDueTime = link1.ServerDueTime

                                });
                                #endregion
                            }
                        }


                    }
                    else
                    {
                        // Without a remote hotel code, the same row updates run but no upload
                        // record is queued, and this path runs even when the stored flag already
                        // matches the file.
                        t_Hxml.Yt = Convert.ToString((int)BusinessType.连锁酒店组集成);
                        if (fls.GetNodeValue("//Setings") == "1")
                        {

                            #region 设置为连锁
                            string guid = Guid.NewGuid().ToString();
                            // Same 32-character rule as in the branch with a remote code.
                            if (link1.LinkCode.Length < 32)
                            {
                                link1.LinkCode = "Link" + guid;
                                IHotelService h_service = SpringContextHolder<IHotelService>.GetObject("HotelService");
                                h_service.UpdateHHotel_Server(new THHotel()
                                {
                                    LinkCode = link1.LinkCode

                                });
                                usrservice.UpdateHUser_server(new THUser()
                                {
                                    LinkCode = link1.LinkCode
                                });
                                link1.Islink = 1;
                                service.UpdateHlink_servers(new THLink()
                                {
                                    LinkCode = link1.LinkCode
                                });
                                //更新会员等级表
                                BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.UpdateMemberTypeByLink(new TUMemberType()
                                {
                                    LinkCode = link1.LinkCode
                                });
                            }

                            usrservice.UpdateHUser_server(new THUser()
                            {
                                IsLink = 1,
                                UserId = "admin"

                            });
                            service.UpdateHLink_server(new THLink()
                            {
                                Islink = 1,
                                UseDueTime = link1.UseDueTime,
                                ServerDueTime = link1.ServerDueTime

                            });
                            #endregion
                        }
                        else
                        {
                            #region 撤销连锁
                            usrservice.UpdateHUser_server(new THUser()
                            {
                                IsLink = 0

                            });
                            service.UpdateHLink_server(new THLink()
                            {
                                Islink = 0,
                                UseDueTime = link1.UseDueTime,
                                ServerDueTime = link1.ServerDueTime

                            });
                            #endregion
                        }
                    }





                }
                else
                {
                    // Without the settings file, the hotel is forced to single mode: a group
                    // record is queued only when it was chained and has a remote code, and the
                    // user and link flags are set to 0.
                    if (islink == 1 && !string.IsNullOrEmpty(u_hotelcode.QlyHotelCode))
                    {
                        SaveHXmlUpdown(t_Hxml, BusinessType.连锁酒店组集成, "3", string.Empty, string.Empty, string.Empty, string.Empty);
                    }
                    usrservice.UpdateHUser_server(new THUser()
                    {
                        IsLink = 0

                    });
                    service.UpdateHLink_server(new THLink()
                    {
                        Islink = 0,
                        UseDueTime = link1.UseDueTime,
                        ServerDueTime = link1.ServerDueTime

                    });

                }
            }
            catch (Exception ex)
            {

                // Every failure in this method is logged and swallowed, so HotelRegisterCodes_JH
                // carries on with registration.
                log.Error("设置是连锁业务上传还是单店业务上传是出错:" + ex.Message);
            }





        }

        /// <summary>
        /// 判断是否是连锁，如果是连锁则更新连锁来的入住信息
        /// </summary>
        public bool IsSingleToLink()
        {
            try
            {
                // Returns true only when the file exists, its Setings is "1" and the stored Islink
                // text differs from it, that is, a switch from single to chain; every other case
                // returns false.
                bool results = false;
                IHLinkService service = SpringContextHolder<IHLinkService>.GetObject("HotelService");
                THLink link1 = service.SearchHLink_server(new THLink()).First();
                int? islink = link1.Islink;
                string xmlPath = AppDomain.CurrentDomain.BaseDirectory + "\\DATA\\LinkHotel.xml";
                if (File.Exists(xmlPath))
                {
                    XmlFiles fls = new XmlFiles(xmlPath);

                    if (!islink.ToString().Equals(fls.GetNodeValue("//Setings")) && fls.GetNodeValue("//Setings") == "1")
                    {
                        // When exactly one hotel row exists, its Client_num becomes the link's
                        // StationNum; with zero or several rows the station count is left alone,
                        // but true is still returned.
                        List<THHotel> tlist = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel());
                        if (tlist.Count == 1)
                        {
                            // t1 is read by repeating the hotel query rather than by taking the
                            // first item of tlist.
                            THHotel t1 = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()).First();
                            service.UpdateHLink_server(new THLink()
                            {
                                StationNum = t1.Client_num, //可以登陆的站点数量
                                UseDueTime = link1.UseDueTime,
                                ServerDueTime = link1.ServerDueTime

                            }); //更新连锁系统的可登陆站点

                        }
                        return true;
                    }
                }
                return results;
            }
            catch (Exception)
            {
                // throw; rethrows with the original stack trace, unlike the other methods here
                // that wrap only the message.
                throw;
            }

        }


        /// <summary>
        /// SaveXmlBasebussinesss
        /// </summary>
        /// <param name="thhotel"></param>
        public void SaveXmlBasebussinesss(THHotel thhotel)
        {
            // All source data is gathered before the remote code check, so these queries run even
            // when the hotel already has a remote code and nothing gets queued.
            string hotelCode = thhotel.HotelCode;

            #region 查询基础数据
            // First() throws when no hotel row matches the code, and this method does not catch
            // that.
            THHotel t_Hotel = SearchHHotel_qly(new THHotel() { HotelCode = hotelCode }).First();//基础信息
            List<TUOrder> listorder = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder());//未结算的订单
            List<TRRoom> listroom = BusinessDataAccessFacade.BusinessFacade.RRoomBusiness.SearchRRoom(new TRRoom());//房间信息
            List<TUMember> listmemer = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember());//会员信息
            List<TUMemberType> listmmLink = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new TUMemberType() { HotelCode = hotelCode }, "");
            // Reservations are filtered by an OutTime of the current moment; what that filter
            // matches is decided by SearchUReserve.
            List<TUReserve> listReserveAll = BusinessDataAccessFacade.BusinessFacade.UReserveBusiness.SearchUReserve(new TUReserve() { OutTime = DateTime.Now });//预订订单表
            List<TUReserveRoom> u_listReserveRoom = new List<TUReserveRoom>();
            // Reservation room rows are fetched per reservation, using its OrderNo as MainOrderNo,
            // and flattened into one list for the per-row uploads below.
            if (listReserveAll.Count > 0)
            {
                foreach (TUReserve item in listReserveAll)
                {
                    List<TUReserveRoom> listreser = BusinessDataAccessFacade.BusinessFacade.UReserveRoomBusiness.QueryUReserveRoomJob(new TUReserveRoom()
                             {
                                 MainOrderNo = item.OrderNo
                             });
                     listreser.ForEach(x => { u_listReserveRoom.Add(x); });
                 }
            } 

            #endregion
            string qlyhotelcode = t_Hotel.QlyHotelCode;
            // The upload runs only while the stored hotel row has no remote code; because
            // UpdateHHotel_qly stores the code last, a run that throws before it leaves the code
            // empty and lets a later call repeat the upload.
            if (string.IsNullOrEmpty(qlyhotelcode))
            {
                THXmlUpdown t_Hxml = new THXmlUpdown()
                {

                    Hotelcode = hotelCode,
                    QlyHotelcode = qlyhotelcode

                };
                #region 连网调到服务端


                // The remote code is requested only when XmlService.IsInter is set; otherwise
                // qlyhotelcode stays empty and nothing is queued.
                if (XmlService.IsInter && !t_Hotel.Equals(null))
                {
                    MelrevioServiceClient _service = new MelrevioServiceClient();
                    try
                    {
                        // The web service is asked for a code by the hotel's Tel. A reply of "1"
                        // queues just a group record with action "1", so its envelope has no
                        // hotelCode element; islink is "1" only when the settings file exists and
                        // Setings is "1". Any other reply starts the NMS listener on a background
                        // thread and is used as the remote code below.
                        qlyhotelcode = _service.getNewVerionhotelCode(t_Hotel.Tel);
                        if (qlyhotelcode == "1")
                        {

                            t_Hxml.Yt = Convert.ToString((int)BusinessType.连锁酒店组集成);
                            string xmlPath = AppDomain.CurrentDomain.BaseDirectory + "\\DATA\\LinkHotel.xml";
                            if (File.Exists(xmlPath))
                            {
                                XmlFiles fls = new XmlFiles(xmlPath);
                                if (fls.GetNodeValue("//Setings") == "1")
                                {
                                    SaveHXmlUpdown(t_Hxml, BusinessType.连锁酒店组集成, "1", string.Empty, "", string.Empty, "1");
                                }
                                else
                                {
                                    SaveHXmlUpdown(t_Hxml, BusinessType.连锁酒店组集成, "1", string.Empty, "", string.Empty, string.Empty);
                                }
                            }
                            else
                            {
                                SaveHXmlUpdown(t_Hxml, BusinessType.连锁酒店组集成, "1", string.Empty, "", string.Empty, string.Empty);
                            }
                           

                        }
                        else
                        {
                            new Thread(() =>
                            {
                                Jms.NMS.GetInstance().StartListen();//启动监听
                            })
                            {
                                Name = "获取千里眼酒店代码后Jms监听线程",
                                IsBackground = true
                            }.Start();
                        }
                        // The client is closed on success; on failure it is aborted, then closed,
                        // and the method returns without queuing anything or storing a code.
                        _service.Close();
                    }
                    catch (Exception)
                    {
                        _service.Abort();
                        _service.Close();
                        return;
                    }
                }
                #endregion
                // Continues only with a real code: empty means no call was made, and "1" was
                // handled above.
                if (!string.IsNullOrEmpty(qlyhotelcode) && qlyhotelcode != "1")
                {
                    try
                    {

                        #region 上传 千里眼宾馆代码
                        //先上传千里眼宾馆代码
                        t_Hxml.QlyHotelcode = qlyhotelcode;
                        // t_Hxml gets the new remote code first, so every record below passes
                        // SaveHXmlUpdown's two-code check and carries the code in its envelope.
                        t_Hxml.Yt = Convert.ToString((int)BusinessType.连锁酒店组集成);
                        t_Hxml.Hotelcode = hotelCode;
                        string xmlPath = AppDomain.CurrentDomain.BaseDirectory + "\\DATA\\LinkHotel.xml";
                        if (File.Exists(xmlPath))
                        {
                            XmlFiles fls = new XmlFiles(xmlPath);
                            // In chain mode the group record and each member type are queued with
                            // islink "1", and member types also pass their own LinkCode; otherwise
                            // both go with empty islink and link code.
                            if (fls.GetNodeValue("//Setings") == "1")
                            {
                                //基础数据表
                                SaveHXmlUpdown(t_Hxml, BusinessType.连锁酒店组集成, this.action(t_Hxml, BusinessType.连锁酒店组集成), string.Empty, string.Empty, string.Empty, "1");
                                #region 会员等级表
                                foreach (TUMemberType list in listmmLink)
                                {
                                    // action() is called per record with the shared t_Hxml,
                                    // setting its Yt and searching for an existing upload record:
                                    // none gives "1", any gives "3".
                                    SaveHXmlUpdown(t_Hxml, BusinessType.会员等级表, this.action(t_Hxml, BusinessType.会员等级表), list.Id.ToString(), string.Empty, list.LinkCode, "1");//会员等级表
                                }
                                #endregion
                            }
                            else
                            {
                                //基础数据表
                                SaveHXmlUpdown(t_Hxml, BusinessType.连锁酒店组集成, this.action(t_Hxml, BusinessType.连锁酒店组集成), string.Empty, string.Empty, string.Empty, string.Empty);
                                #region 会员等级表
                                foreach (TUMemberType list in listmmLink)
                                {
                                    SaveHXmlUpdown(t_Hxml, BusinessType.会员等级表, this.action(t_Hxml, BusinessType.会员等级表), list.Id.ToString(), string.Empty, string.Empty, string.Empty);//会员等级表
                                }
                                #endregion
                            }
                        }
                        else
                        {
                            //基础数据表
                            SaveHXmlUpdown(t_Hxml, BusinessType.连锁酒店组集成, this.action(t_Hxml, BusinessType.连锁酒店组集成), string.Empty, string.Empty, string.Empty, string.Empty);
                        }



                        #endregion
                        #region 
                        // After the group and member-type records the order is fixed: 基础数据, then
                        // one record per room, reservation, reservation room, order and member,
                        // each keyed by its Id as whereid.
                        SaveHXmlUpdown(t_Hxml, BusinessType.基础数据, this.action(t_Hxml, BusinessType.基础数据), string.Empty, string.Empty, string.Empty, string.Empty);//基础数据表

                        //房间
                        foreach (var list in listroom)
                        {
                            SaveHXmlUpdown(t_Hxml, BusinessType.客房, this.action(t_Hxml, BusinessType.客房), list.Id.ToString(), string.Empty, string.Empty, string.Empty);//房间
                        }
                        foreach (var list in listReserveAll)
                        {
                            SaveHXmlUpdown(t_Hxml, BusinessType.预订主表, this.action(t_Hxml, BusinessType.预订主表), list.Id.ToString(), string.Empty, string.Empty, string.Empty);//预订信息
                        }
                        foreach (var list in u_listReserveRoom)
                        {
                            SaveHXmlUpdown(t_Hxml, BusinessType.预订明细, this.action(t_Hxml, BusinessType.预订明细), list.Id.ToString(), string.Empty, string.Empty, string.Empty);//预订房间信息含折扣
                        }
                        foreach (var list in listorder)
                        {
                            SaveHXmlUpdown(t_Hxml, BusinessType.订单, this.action(t_Hxml, BusinessType.订单), list.Id.ToString(), string.Empty, string.Empty, string.Empty);//订单信息
                        }
                        foreach (var list in listmemer)
                        {
                            SaveHXmlUpdown(t_Hxml, BusinessType.会员资料, this.action(t_Hxml, BusinessType.会员资料), list.Id.ToString(), string.Empty, string.Empty, string.Empty);//会员资料信息
                        }
                        #endregion
                        //修改HHotel里的千里眼宾馆代码
                        UpdateHHotel_qly(new THHotel()
                        {
                            Id = t_Hotel.Id,
                            QlyHotelCode = qlyhotelcode

                        });

                    }
                    catch (Exception ex)
                    {
                        // The error is logged and rethrown with only the message; when the call
                        // came from HotelRegisterCodes, its thread catches and logs it again.
                        log.Error("生成基础数据xml是出错" + ex.Message);
                        throw new Exception(ex.Message);
                    }

                }

            }

        }




        #region 判断是修改还是添加
        /// <summary>
        /// Returns "1" when SearchHXmlUpdown finds no upload record matching txml with Yt set to
        /// yt, and "3" when at least one exists; for example, if no 客房 record matches yet, a room
        /// upload gets "1". It changes txml.Yt as a side effect, which SaveHXmlUpdown then
        /// overwrites.
        /// </summary>
        private string action(THXmlUpdown txml, BusinessType yt)
        {
            try
            {

                string result = "1";
                IHXmlUpdownService service = SpringContextHolder<IHXmlUpdownService>.GetObject("HotelService");
                txml.Yt = Convert.ToString((int)yt);
                List<THXmlUpdown> qlist = service.SearchHXmlUpdown(txml);
                if (qlist.Count > 0)
                {
                    result = "3";
                }
                return result;
            }
            catch (Exception e)
            {

                // Errors are rewrapped with a fixed prefix before the original message.
                throw new Exception("发生动作时：" + e.Message);
            }

        }
        #endregion

        #endregion

        #endregion

        #region 千里眼信息同步接口
        public IList<Hashtable> SearchAllTableName(THSysHz hsys)
        {
            try
            {
                // A null argument is rejected with an exception, which the catch rewraps with the
                // same message.
                if (hsys != null)
                {
                    return BusinessDataAccessFacade.BusinessFacade.HSysHzBusiness.SearchAllTableName(hsys);
                }
                else
                {
                    throw new Exception("THSysHz 不能为空");
                }


            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 读取服务端版本号
        /// </summary>
        public string ServerVersion()
        {
            try
            {
                // Returns Utils.CurrentVersion formatted as text.
                return Utils.CurrentVersion.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region 同步接口2.0

        /// <summary>
        /// 千里眼强制同步2.0
        /// </summary>
        public bool InitGetTable(string hSysHz,string busininetype)
        {
            try
            {
                bool resuly = false;

                // The current user's hotel code selects the hotel row whose QlyHotelCode and Id
                // are passed on as guid and quid.
                string hotelcode = Common.User.GetUser().HotelCode;
                // The same hotel query runs twice, once per value, and First() throws when no row
                // matches.
                string guid = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelcode }).First().QlyHotelCode;
                // Id is converted to int by formatting it as text and parsing it back.
                int quid = int.Parse(BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelcode }).First().Id.ToString());
                // Arguments go in the order busininetype, hSysHz here, while InitGetTables passes
                // its THSysHz first; both reach HSysHzBusiness.InitGetTable.
                resuly = BusinessDataAccessFacade.BusinessFacade.HSysHzBusiness.InitGetTable(busininetype, hSysHz, guid, hotelcode, quid);




                return resuly;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);

            }

        }

        /// <summary>
        /// 最新千里眼同步程序
        /// 传入要强制同步那那些表 list获取所有的表名
        /// </summary>
        public IList<Hashtable> SearchCloumnByHotelCode(string tablename)
        {
            try
            {
                // Pass-through to the business layer; the table name is forwarded without checks.
                return BusinessDataAccessFacade.BusinessFacade.HSysHzBusiness.SearchCloumnByHotelCode(tablename);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);

            }

        }
        /// <summary>
        /// 千里眼强制同步2.0
        /// </summary>
        public bool InitGetTables(THSysHz name, string busininetype)
        {
            try
            {
                bool resuly = false;

                string hotelcode = Common.User.GetUser().HotelCode;
                string guid = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelcode }).First().QlyHotelCode;
                int quid = int.Parse(BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel() { HotelCode = hotelcode }).First().Id.ToString());
                // Same hotel lookup as InitGetTable, but the table selection arrives as a THSysHz
                // object instead of a string.
                resuly = BusinessDataAccessFacade.BusinessFacade.HSysHzBusiness.InitGetTable(name, busininetype, guid, hotelcode, quid);


                return resuly;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);

            }

        }

        /// <summary>
        /// 备份数据
        /// </summary>
        public bool BackUp()
        {
            // No try/catch here, so exceptions from the business layer reach the caller with their
            // original type.
            return BusinessDataAccessFacade.BusinessFacade.HSysHzBusiness.BackUp();
        }

        /// <summary>
        /// 备份数据【传入所有要备份的表名 ，所谓所谓的无返回值的指令（create,grant,update,insert,delete，drop，alert），只能是当条SQl语句】
        /// </summary>
        public bool BackUps(BackUpdata baks)
        {
            // The BackUpdata object is handed to the BackUp overload that takes it, with no checks
            // of its own.
            return BusinessDataAccessFacade.BusinessFacade.HSysHzBusiness.BackUp(baks);
        }
        #endregion
    }
}
