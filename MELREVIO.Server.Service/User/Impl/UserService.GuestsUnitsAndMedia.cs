/*
 * Handles member passwords, member consumption and recharge history, guest records, agreement
 * units and media codes for the service class. Most methods read the current hotel code from
 * User.GetUser(), write it onto the query model they were given (so the caller's object is
 * changed), and forward to the matching business object on
 * BusinessDataAccessFacade.BusinessFacade. Paged searches wrap the result list and the caller's
 * PageUtil in a Page, and several of them run the same query again with a null PageUtil to fill in
 * the total count. Most failures are rethrown as a new Exception that carries only the original
 * message, so the message constants raised inside become the text callers see.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.Sms;
using MELREVIO.Server.Service.Common;
using System.Collections;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using System.Linq;
namespace MELREVIO.Server.Service.User.Impl
{
	using User = MELREVIO.Server.Service.Common.User;
	using Constants = MELREVIO.Server.Common.Constants;

	/// <summary>
	/// 会员服务
	/// </summary>
	public partial class UserService : BaseService, IUUserService, IURoomPriceService, IUMemberTypeService, IUOrderService, IUPayMethodService, IUCheckInLogService,
                                                 IUMemberService, IUGuestService, IUTeamService, IUOrderRelaService, IUnitMediService,ICheckInService,
                                                 IUReserveService,IUReserveRoomService,IUMaleModelService,IUProjectRelaService,IUMalePayService,
                                                 IUTogtherService,IUMedRakeBackService,IUHistoryOrderService,IUProtocolPriceService,
                                                 ISetLinkService,IUBreakfastVoucherService,IUGuestsGoodsManagementService
	{
		#region 会员接口
		/// <summary>
		/// 修改密码
		/// </summary>
		/// <param name="member"></param>
		/// <param name="oldPwd"></param>
		/// <param name="newPwd"></param>
		/// <param name="okNewPwd"></param>
		/// <param name="isRemOldPwd">是否忽略原密码</param>
		/// <returns></returns>
		public string UpdatePwd(TUMember member, string oldPwd, string newPwd, string okNewPwd, bool isRemOldPwd)
		{
			try
			{
				// The hotel code of the session user drives both the hotel lookup and the later
				// member update.
				string hotelCode = User.GetUser().HotelCode;
                // First() throws when no hotel matches this code, and the outer catch rethrows
                // that as a plain message.
                string qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
			    {
			        HotelCode = hotelCode
			    }).First().QlyHotelCode;

				// The confirmation check runs before the old-password check, so a mismatched
				// confirmation reports Constants.OLDPWD even if the old password is also wrong. A
				// null newPwd throws here and surfaces as a NullReferenceException message.
				if (!newPwd.Equals(okNewPwd))
				{
					throw new Exception(Constants.OLDPWD);
				}

				// The old password is compared with the Password on the passed-in member, not with
				// the record loaded below. Passing isRemOldPwd as true skips this check entirely.
				if (!oldPwd.Equals(member.Password) && !isRemOldPwd)
				{
					throw new Exception(Constants.OLDPWDERROR);
				}

				List<TUMember> memberList;
				// Any failure of the lookup is replaced by GETMEMBERERROR, so the underlying cause
				// is not passed on.
				try
				{
					memberList = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(new TUMember() { Id = member.Id });
				}
				catch (Exception)
				{
					throw new Exception(Constants.GETMEMBERERROR);
				}
				// Only a single matching record lets the update go ahead. Zero matches or
				// duplicates end with GETGUESTERROR.
				if (memberList.Any() && memberList.Count == 1)
				{
					bool isSuccess = false;
					try
					{
						// The new password is written onto the caller's object before saving, so
						// it stays set on that object even if the update then fails.
						member.Password = newPwd;
						isSuccess =BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.UpdateUMember(member,qlyHotelCode,hotelCode);
					}
					catch (Exception)
					{
						throw new Exception(Constants.UPDATEGUESTERROR);
					}
					// A false return from the update is reported the same way as an exception: as
					// UPDATEGUESTERROR.
					if (!isSuccess)
					{
						throw new Exception(Constants.UPDATEGUESTERROR);
					}
				}
				else
				{
					throw new Exception(Constants.GETGUESTERROR);
				}

			}
			catch (Exception e)
			{
				// Every failure above leaves as a new Exception whose message is the one raised
				// inside, for example Constants.OLDPWD or Constants.GETGUESTERROR.
				throw new Exception(e.Message);
			}
			// Reached only when exactly one member was found and the update returned true.
			return Constants.SUCCESS;
		}
		/// <summary>
		/// 会员消费记录查询
		/// </summary>
		/// <param name="uMember"></param>
		/// <returns></returns>
		public IList<System.Collections.Hashtable> QueryTuMemberHis(TUMember uMember)
		{
			try
			{
				string hotelCode = User.GetUser().HotelCode;
				// Any HotelCode the caller set is overwritten, so history is always read for the
				// session's hotel.
				uMember.HotelCode = hotelCode;
				IList<Hashtable> hashtbList =
					BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.QueryTuMemberHis(uMember);
				return hashtbList;
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 会员储值充值记录查询
		/// </summary>
		/// <param name="uMember"></param>
		/// <returns></returns>
		public IList<System.Collections.Hashtable> QueryTuMembeRecharge(TUMember uMember)
		{
			try
			{
				string hotelCode = User.GetUser().HotelCode;
				uMember.HotelCode = hotelCode;
				return BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.QueryTuMembeRecharge(uMember);
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 查询会员列表用于显示
		/// </summary>
		/// <param name="uMember"></param>
		/// <returns></returns>
		public Page<Hashtable> QueryUMemberList(TUMember uMember,PageUtil pageUtil)
		{
			try
			{
				// No hotel code is set here; uMember is passed on unchanged.
				Page<Hashtable> page = new Page<Hashtable>();
				IList<Hashtable> hashtbList =
					BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.QueryUMemberList(uMember,pageUtil);
				page.List = hashtbList;
				// The same PageUtil instance that was given to the query is returned on the page.
				page.pageUtil = pageUtil;
				return page;
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		#endregion

		#region 客人资料维护
		/// <summary>
		/// 查询客人资料信息列表
		/// </summary>
		/// <param name="uGuest"></param>
		/// <returns></returns>
		public System.Collections.Generic.List<MELREVIO.Server.Models.User.TUGuest> SearchUGuest(MELREVIO.Server.Models.User.TUGuest uGuest)
		{
			List<TUGuest> tUGuests;
			// There is no hotel filter and no exception wrapping here, so business-layer errors
			// reach the caller unchanged.
			tUGuests = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(uGuest);
			return tUGuests;
		}
		/// <summary>
		/// 查询在住客人资料分页
		/// </summary>
		/// <param name="uGuest"></param>
		/// <returns></returns>
		public Page<MELREVIO.Server.Models.User.TUGuest> SearchCheckInUGuest(MELREVIO.Server.Models.User.TUGuest uGuest, PageUtil pageUtil)
		{
			Page<MELREVIO.Server.Models.User.TUGuest> page = new Page<MELREVIO.Server.Models.User.TUGuest>();

			// The first call returns only the requested page of in-house guests.
			IList<TUGuest> tUGuests = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchCheckInUGuest(uGuest, pageUtil);
			// The second call, with a null PageUtil, fetches the unpaged list, and its length
			// becomes the total. For example, if 45 guests match, the total is 45 while List holds
			// only the requested page.
			if(pageUtil!=null)
			    pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchCheckInUGuest(uGuest,null).Count);
			page.List = tUGuests;
			page.pageUtil = pageUtil;
			return page;
		}
		/// <summary>
		/// 查询在住客人分页
		/// </summary>
		/// <param name="uGuest"></param>
		/// <param name="pageUtil"></param>
		/// <returns></returns>
		public Page<Hashtable> SearchCheckInUGuestInfo(Hashtable tUGuest, PageUtil pageUtil)
		{
			try
			{
				Page<Hashtable> page = new Page<Hashtable>();
				string hotelCode = User.GetUser().HotelCode;
				// Hashtable.Add throws ArgumentException if the caller already put a "HotelCode"
				// key in the table. That error then surfaces through the catch below.
				tUGuest.Add("HotelCode", hotelCode);
				IList<Hashtable> tUGuests = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchCheckInUGuestInfo(tUGuest, pageUtil);
				// The total count is taken from an unpaged rerun of the same query, as in
				// SearchCheckInUGuest.
				if (pageUtil != null)
					pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchCheckInUGuestInfo(tUGuest, null).Count);
				page.List = tUGuests;
				page.pageUtil = pageUtil;
				return page;
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 查询抵店随行人员信息
		/// </summary>
		/// <param name="uGuest"></param>
		/// <returns></returns>
		public IList<Hashtable> QueryUGuest(MELREVIO.Server.Models.User.TUGuest uGuest)
		{
			return null;
		}
		/// <summary>
		/// 删除抵店随行人员信息
		/// </summary>
		/// <param name="uGuest"></param>
		/// <returns></returns>
		public bool DeleteUGuest(MELREVIO.Server.Models.User.TUGuest uGuest)
		{
			return false;
		}
		/// <summary>
		/// 更新修改客史
		/// </summary>
		/// <param name="uGuest"></param>
		/// <returns></returns>
		public bool UpdateUGuest(MELREVIO.Server.Models.User.TUGuest uGuest, string orderNo, bool isEdit)
		{
			String hotelCode = User.GetUser().HotelCode;
            // The hotel lookup result is needed only for the order update below. First() throws if
            // no hotel matches the code.
            string QlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()
            {
               HotelCode = hotelCode 
            }).First().QlyHotelCode;
		    // An existing guest record is matched by Name and CertNo only. No hotel code is part
		    // of this lookup.
		    List<TUGuest> guestList = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuest(new TUGuest()
		    {
		        Name = uGuest.Name,
                CertNo = uGuest.CertNo
		    });
			bool isSuccess = false;
			//做客人档案处理
			//如果没有就新增
			if (!guestList.Any())
			{
				uGuest.Id = null;
				uGuest.ArchivesNo = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(MELREVIO.Server.Core.Common.Constants.UGUEST);
				long retStatus = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SaveUGuest(uGuest);
				// The save returns a numeric status, which is converted to a bool for the result.
				isSuccess = MELREVIO.Server.Core.Common.Utils.Utils.longtobool(retStatus);
			}
			else if (!string.Equals(uGuest.ArchivesNo, guestList[0].ArchivesNo))
				uGuest = guestList[0];
			else //更新客人资料
				isSuccess = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.UpdateUGuest(uGuest);
			
			//如果不是客史信息编辑，则更新订单客人档案号
			if (!isEdit)
				isSuccess = BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.UpdateUOrderGuest(new TUOrder()
				{
					OrderNo = orderNo,
					Name = uGuest.Name,
					Spell = uGuest.Spell,
					CredTypeCode = uGuest.CertType,
					CredNo = uGuest.CertNo,
					Email = uGuest.Email,
					ArchivesNo = uGuest.ArchivesNo
				}, QlyHotelCode, hotelCode);
		    // First() throws InvalidOperationException when no order has this orderNo, and this
		    // happens even when isEdit is true.
		    BusinessDataAccessFacade.BusinessFacade.UOrderBusiness.SearchUOrder(new TUOrder()
		        {
		            OrderNo = orderNo
		        }).First();

			return isSuccess; ;
		}
		/// <summary>
		/// 新增抵店随行人员信息
		/// </summary>
		/// <param name="uGuest"></param>
		/// <returns></returns>
		public bool SaveUGuest(MELREVIO.Server.Models.User.TUGuest uGuest)
		{
			return false;
		}
		/// <summary>
		/// 查询抵店随行人员信息再主键
		/// </summary>
		/// <param name="detailVo"></param>
		/// <returns></returns>
		public Page<MELREVIO.Server.Models.User.TUGuest> SearchUGuestPage(MELREVIO.Server.Models.User.TUGuest uGuest, PageUtil pageUtil)
		{
			try
			{
				Page<MELREVIO.Server.Models.User.TUGuest> page = new Page<MELREVIO.Server.Models.User.TUGuest>();
				// No hotel code is applied and no total count is computed here, unlike the
				// in-house guest search.
				IList<TUGuest> tUGuests = BusinessDataAccessFacade.BusinessFacade.UGuestBusiness.SearchUGuestPage(uGuest, pageUtil);
				page.List = tUGuests;
				page.pageUtil = pageUtil;
				return page;
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		#endregion

		#region 单位协议维护
		/// <summary>
		/// 查询单位协议信息
		/// </summary>
		/// <param name="uGuest"></param>
		/// <returns></returns>
		public List<TUProtocolUnit> SearchUProtocolUnit(TUProtocolUnit uProtocolUnit)
		{
			try
			{
				string hotelCode = User.GetUser().HotelCode;
				// The session hotel code replaces any value the caller supplied.
				uProtocolUnit.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(uProtocolUnit);
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 协议单位主页面查询
		/// </summary>
		/// <param name="uProtocolUnit"></param>
		/// <returns></returns>
		public List<TUProtocolUnit> LS_SearchUProtocolUnit(TUProtocolUnit uProtocolUnit)
		{
			try
			{
				//开始休闲版集团入口函数客户端调用接口
				string hotelCode="";
				// A HotelCode already supplied by the caller is kept, so a group-level caller can
				// query a chosen hotel. Only an empty value falls back to the session's hotel.
				if (string.IsNullOrEmpty(uProtocolUnit.HotelCode))
				{
					hotelCode = User.GetUser().HotelCode;
					uProtocolUnit.HotelCode = hotelCode;
				}
				//结束 
				return BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(uProtocolUnit);
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
        /// <summary>
        /// 查询单位协议信息 是否冻结
        /// </summary>
        /// <param name="uGuest"></param>
        /// <returns></returns>
        public List<TUProtocolUnit> SearchUProtocolUnitNew(TUProtocolUnit uProtocolUnit)
        {
            try
            {
                string hotelCode = User.GetUser().HotelCode;
                uProtocolUnit.HotelCode = hotelCode;
                // This uses the business method SearchUProtocolUnitNew instead of
                // SearchUProtocolUnit, with the session hotel code forced onto the probe.
                return BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnitNew(uProtocolUnit);
            }
            catch (Exception ce)
            {
                throw new Exception(ce.Message);
            }
        }
		/// <summary>
		/// 查询单位协议信息分页
		/// </summary>
		/// <param name="uGuest"></param>
		/// <returns></returns>
		public Page<TUProtocolUnit> SearchUProtocolUnitPage(TUProtocolUnit uProtocolUnit, PageUtil pageUtil)
		{
			try
			{
				Page<TUProtocolUnit> page = new Page<TUProtocolUnit>();
				string hotelCode = User.GetUser().HotelCode;
				uProtocolUnit.HotelCode = hotelCode;
				List<TUProtocolUnit> tUProtocolUnits = BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnitPage(uProtocolUnit,pageUtil);
				page.List = tUProtocolUnits;
				page.pageUtil = pageUtil;
				return page;
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 协议单位分页信息
		/// </summary>
		/// <param name="uProtocolUnit"></param>
		/// <param name="pageUtil"></param>
		/// <returns></returns>
		public Page<TUProtocolUnit> LS_SearchUProtocolUnitPage(TUProtocolUnit uProtocolUnit, PageUtil pageUtil)
		{
			try
			{
				Page<TUProtocolUnit> page = new Page<TUProtocolUnit>();
				//开始休闲版集团入口函数客户端调用接口
				string hotelCode = User.GetUser().HotelCode;
				// Unlike LS_SearchUProtocolUnit, this method overwrites the caller's HotelCode in
				// both branches. A blank session code falls back to the first hotel from an
				// unfiltered search. If there is no hotel, FirstOrDefault returns null and the
				// property access throws.
				if (!string.IsNullOrWhiteSpace(hotelCode))
					uProtocolUnit.HotelCode = hotelCode;
				else
					uProtocolUnit.HotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()).FirstOrDefault().HotelCode;
				//结束
				List<TUProtocolUnit> tUProtocolUnits = BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnitPage(uProtocolUnit, pageUtil);
				// The total comes from rerunning the same query with a null PageUtil and counting
				// the rows.
				if (pageUtil != null)
					pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnitPage(uProtocolUnit, null).Count);
				page.List = tUProtocolUnits;
				page.pageUtil = pageUtil;
				return page;
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 查询协议单位
		/// </summary>
		/// <param name="uProtocolUnit"></param>
		/// <returns></returns>
		public IList<System.Collections.Hashtable> QueryUProtocolUnit(TUProtocolUnit uProtocolUnit)
		{
            try
            {
                string hotelCode = User.GetUser().HotelCode;
                uProtocolUnit.HotelCode = hotelCode;
                // The session hotel code always replaces the caller's value before the query runs.
                return BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.QueryUProtocolUnit(uProtocolUnit);
            }
            catch (Exception ce)
            {
                throw new Exception(ce.Message);
            }
			
		}
		/// <summary>
		/// 查询协议单位
		/// </summary>
		/// <param name="uProtocolUnit"></param>
		/// <returns></returns>
		public IList<System.Collections.Hashtable> QueryUProtocolUnitFeat(TUProtocolUnit uProtocolUnit)
		{
			try
			{
				//开始休闲版集团入口函数客户端调用接口
				string hotelCode;
                // Here a whitespace-only HotelCode also counts as missing, while
                // LS_SearchUProtocolUnit checks only for null or empty.
                if (string.IsNullOrWhiteSpace(uProtocolUnit.HotelCode))
                {
                    hotelCode = User.GetUser().HotelCode;
                    uProtocolUnit.HotelCode = hotelCode;
                }
				//结束
				return BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.QueryUProtocolUnitFeat(uProtocolUnit);
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 保存协议单位
		/// </summary>
		/// <param name="uProtocolUnit"></param>
		/// <returns></returns>
		public bool SaveUProtocolUnit(TUProtocolUnit uProtocolUnit)
		{
			try
			{
				string hotelCode = User.GetUser().HotelCode;
				uProtocolUnit.HotelCode = hotelCode;
                // Every save through this method sets IsDisable to 0, which the line comment marks
                // as the valid state. This overrides whatever the caller sent.
                uProtocolUnit.IsDisable = 0;//默认有效
				return BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SaveUProtocolUnit(uProtocolUnit);
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="uProtocolUnit"></param>
		/// <returns></returns>
		public bool UpdateUProtocolUnit(TUProtocolUnit uProtocolUnit)
		{
			try
			{
				string hotelCode = User.GetUser().HotelCode;
				uProtocolUnit.HotelCode = hotelCode;
				// This forwards to the business SaveUProtocolUnit, not UpdateUProtocolUnit, and
				// unlike SaveUProtocolUnit it leaves IsDisable as the caller sent it.
				return BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SaveUProtocolUnit(uProtocolUnit);
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="uProtocolUnit"></param>
		/// <returns></returns>
		public string DeleteUProtocolUnit(TUProtocolUnit uProtocolUnit)
		{
			try
			{
				string hotelCode = User.GetUser().HotelCode;
				uProtocolUnit.HotelCode = hotelCode;
				bool flag = BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.DeleteUProtocolUnit(uProtocolUnit);
				// The bool outcome is turned into the Constants.SUCCESS or Constants.ERROR0
				// string.
				return flag ? Constants.SUCCESS : Constants.ERROR0;
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 修改或新增协议单位信息
		/// </summary>
		/// <param name="uGuest"></param>
		/// <returns></returns>
		public string UpdateorAddUProtocolUnit(TUProtocolUnit protocolUnit,List<TUProtocolPrice> protocolPriceList)
		{
			try
			{
				string hotelCode = User.GetUser().HotelCode;
				protocolUnit.HotelCode = hotelCode;
				bool isSuccess = false;
				// The existence probe is built from Id, the session hotel code and ArchivesNo. For
				// an add, Id is null, so the probe carries only the hotel code and archive number.
				TUProtocolUnit tmTUProtocolUnit = new TUProtocolUnit() { Id = protocolUnit.Id, HotelCode = hotelCode, ArchivesNo = protocolUnit.ArchivesNo };
				//修改，先判断是否已经存在此单位简称
				if (tmTUProtocolUnit.Id != null)
				{
					//根据ID查询数据库中是否存在此条协议单位信息
					TUProtocolUnit tmProtocolUnit =
						BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(tmTUProtocolUnit).
							FirstOrDefault();
					// An update whose Id finds no stored unit returns ERROR3 and writes nothing.
					if (tmProtocolUnit != null)//如果存在
					{
						isSuccess = BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.UpdateUProtocolUnit(protocolUnit);
						
						//存在指定修改价格
						if ( isSuccess && protocolPriceList != null && protocolPriceList.Count > 0)
							foreach (var p in protocolPriceList)
							{
								UpdateorAddUProtocolPrice(p);
							}
					}
					else
					{
						return Constants.ERROR3;
					}
				}
				else//新增操作，先判断数据库中是否已经存在此设备编号的信息
				{
					TUProtocolUnit tmProtocolUnit = BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(tmTUProtocolUnit).FirstOrDefault();
					// An add is refused with ERROR2 when the probe already finds a unit, and
					// nothing is saved.
					if (tmProtocolUnit != null)
					{
						return Constants.ERROR2;
					}
					isSuccess = BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SaveUProtocolUnit(protocolUnit);
					//存在指定修改价格
					if (isSuccess)
					{
						// Prices are added only once the new unit has been saved.
						if (protocolPriceList != null && protocolPriceList.Count > 0)
							foreach (var p in protocolPriceList)
							{
								UpdateorAddUProtocolPrice(p);
							}

                        //调用短信接口推送增加单位短信进入队列
                        ICreateQueueServcie iCreateQueueServcie = SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
                        // The SMS queue entry is created only for a successful add, never for an
                        // update. If queuing throws, the unit and its prices are already saved,
                        // but the method still ends in the catch.
                        iCreateQueueServcie.CreateUnitAddQueue(protocolUnit);

					}
				}
				return isSuccess ? Constants.SUCCESS : Constants.ERROR0;
			}
			catch (Exception ce)
			{
				// This is the only catch in this file that logs, and it also keeps the original
				// exception as the inner exception.
				log.Error("新增或修改单位信息异常:", ce);
				throw new Exception(ce.Message, ce);
			}

		}
		/// <summary>
		/// 修改或新增协议单位信息
		/// </summary>
		/// <param name="uGuest"></param>
		/// <returns></returns>
		public string UpdateorAddUProtocolUnit_third(TUProtocolUnit protocolUnit, List<TUProtocolPrice> protocolPriceList)
		{
			try
			{
				string hotelCode = User.GetUser().HotelCode;
				protocolUnit.HotelCode = hotelCode;
				bool isSuccess = false;
				// The probe also carries Mobile, Name and Linkman, so the lookup gets these fields
				// in addition to Id, HotelCode and ArchivesNo.
				TUProtocolUnit tmTUProtocolUnit = new TUProtocolUnit() { 
					Id = protocolUnit.Id,
					HotelCode = hotelCode, 
					ArchivesNo = protocolUnit.ArchivesNo , 
					Mobile = protocolUnit.Mobile , 
					Name = protocolUnit.Name , 
					Linkman = protocolUnit.Linkman
				};
				//修改，先判断是否已经存在此单位简称
				if (tmTUProtocolUnit.Id != null)
				{
					//根据ID查询数据库中是否存在此条协议单位信息
					TUProtocolUnit tmProtocolUnit = BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(tmTUProtocolUnit).FirstOrDefault();
					if (tmProtocolUnit != null)//如果存在
					{
						isSuccess = BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.UpdateUProtocolUnit(protocolUnit);

						//存在指定修改价格
						if (isSuccess && protocolPriceList != null && protocolPriceList.Count > 0)
							foreach (var p in protocolPriceList)
							{
								UpdateorAddUProtocolPrice(p);
							}
					}
					else
					{
						// Unlike UpdateorAddUProtocolUnit, an Id that matches no stored unit leads
						// to a save instead of ERROR3, and this path queues no SMS.
						isSuccess = BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SaveUProtocolUnit(protocolUnit);
					
						//存在指定修改价格
						if (isSuccess && protocolPriceList != null && protocolPriceList.Count > 0)
							foreach (var p in protocolPriceList)
							{
								UpdateorAddUProtocolPrice(p);
							}
					}
				}
				else//新增操作，先判断数据库中是否已经存在此设备编号的信息
				{
					TUProtocolUnit tmProtocolUnit =
						BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(tmTUProtocolUnit).FirstOrDefault();
					if (tmProtocolUnit != null)
					{
						// As in UpdateorAddUProtocolUnit, an add is refused with ERROR2 when the
						// probe finds an existing unit.
						return Constants.ERROR2;
					}
					isSuccess = BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SaveUProtocolUnit(protocolUnit);
					//存在指定修改价格
					if (isSuccess)
					{
						if (protocolPriceList != null && protocolPriceList.Count > 0)
							foreach (var p in protocolPriceList)
							{
								UpdateorAddUProtocolPrice(p);
							}

                        //调用短信接口推送增加单位短信进入队列
                        ICreateQueueServcie iCreateQueueServcie = SpringContextHolder<ICreateQueueServcie>.GetObject("CreateSmsQueue");
                        // The SMS queue service is looked up by the name "CreateSmsQueue", and
                        // only on the add path.
                        iCreateQueueServcie.CreateUnitAddQueue(protocolUnit);
					}
				}
				return isSuccess ? Constants.SUCCESS : Constants.ERROR0;
			}
			catch (Exception ce)
			{
				// The original exception is kept as the inner exception, but nothing is logged.
				throw new Exception(ce.Message, ce);
			}

		}
		#endregion

		#region 媒体代码维护
		/// <summary>
		/// 查询媒体代码
		/// </summary>
		/// <param name="uMedi"></param>
		/// <returns></returns>
		public List<TUMedi> SearchUMedi(TUMedi uMedi)
		{
			try
			{
				string hotelCode;
                // A HotelCode supplied by the caller is kept; the session's code is used only when
                // it is null or empty.
                if (string.IsNullOrEmpty(uMedi.HotelCode))
                {
                    hotelCode = User.GetUser().HotelCode; ;
                    uMedi.HotelCode = hotelCode;
                }
				return BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SearchUMedi(uMedi);
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 查询媒体代码
		/// </summary>
		/// <param name="uMedi"></param>
		/// <returns></returns>
		public List<TUMedi> SearchUMediNew(TUMedi uMedi)
		{
			try
			{
				string hotelCode = User.GetUser().HotelCode;
				uMedi.HotelCode = hotelCode;
				// This always forces the session hotel code and calls SelectTUMediNew rather than
				// SearchUMedi.
				return BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SelectTUMediNew(uMedi);
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 查询媒体代码分页
		/// </summary>
		/// <param name="uGuest"></param>
		/// <returns></returns>
		public Page<TUMedi> SearchUMediPage(TUMedi uMedi, PageUtil pageUtil)
		{
			try
			{
				Page<TUMedi> page = new Page<TUMedi>();
				string hotelCode = User.GetUser().HotelCode;
				uMedi.HotelCode = hotelCode;
				List<TUMedi> tUMedis = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SearchUMediPage(uMedi, pageUtil);
				// The total count comes from an unpaged rerun of the same query, in the same way
				// as the other paged searches.
				if(pageUtil!=null)
				    pageUtil.setTotalCount(BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SearchUMediPage(uMedi, null).Count);
				page.List = tUMedis;
				page.pageUtil = pageUtil;
				return page;
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 查询媒体账号特征
		/// </summary>
		/// <param name="uMedi"></param>
		/// <returns></returns>
		public IList<System.Collections.Hashtable> QueryUMediFeat(TUMedi uMedi)
		{
			try
			{
				string hotelCode;
                if (string.IsNullOrWhiteSpace(uMedi.HotelCode))
                {
                    hotelCode = User.GetUser().HotelCode; ;
                    uMedi.HotelCode = hotelCode;
                }
				// IsDisable is forced to 0 on the probe, so whatever value the caller set is
				// overridden before the query.
				uMedi.IsDisable = 0;
				return BusinessDataAccessFacade.BusinessFacade.UMediBusiness.QueryUMediFeat(uMedi);
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 查询媒体账号
		/// </summary>
		/// <param name="uMedi"></param>
		/// <returns></returns>
		public IList<Hashtable> QueryUMedi(TUMedi uMedi)
		{
			try
			{
				string hotelCode = User.GetUser().HotelCode; ;
				uMedi.HotelCode = hotelCode;
				// Unlike QueryUMediFeat, the session hotel code always replaces the caller's value
				// here, and IsDisable is again fixed at 0.
				uMedi.IsDisable = 0;
				return BusinessDataAccessFacade.BusinessFacade.UMediBusiness.QueryUMedi(uMedi);
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 查询媒体代码
		/// </summary>
		/// <param name="uMedi"></param>
		/// <returns></returns>
		public IList<Hashtable> QuerUMediAccount(TUMedi uMedi)
		{
			try
			{
				string hotelCode = User.GetUser().HotelCode; ;
				uMedi.HotelCode = hotelCode;
				// The setup is the same as QueryUMedi, but it calls the business method
				// QuerUMediAccount.
				uMedi.IsDisable = 0;
				return BusinessDataAccessFacade.BusinessFacade.UMediBusiness.QuerUMediAccount(uMedi);
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		/// <summary>
		/// 查询媒体代码
		/// </summary>
		/// <param name="uMedi"></param>
		/// <returns></returns>
		public Page<Hashtable> QuerUMediAccountPage(TUMedi uMedi,PageUtil pageUtil)
		{
			try
			{
				Page<Hashtable> page = new Page<Hashtable>();
				string hotelCode = User.GetUser().HotelCode; ;
				uMedi.HotelCode = hotelCode;
				uMedi.IsDisable = 0;
				// The paging is left to the business query. No separate total count is computed
				// here, unlike SearchUMediPage.
				IList<Hashtable> hashtable = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.QuerUMediAccountPage(uMedi,pageUtil);
				page.List = hashtable;
				page.pageUtil = pageUtil;
				return page;
			}
			catch (Exception ce)
			{
				throw new Exception(ce.Message);
			}
		}
		#endregion

	}
}
