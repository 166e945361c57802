/*
 * Maintains hotel records: it updates and deletes hotel rows through the HHotel business layer,
 * and keeps chain, hotel and QR-code logos as blob rows tied to their owner by THObjBlob link
 * rows. UpdateorAddHHotel is the central path. It resolves the hotel and chain codes from the
 * request or the current user, adjusts the chain's station or hotel counters, writes the hotel and
 * syncs its logo blobs. For an edited hotel with a QlyHotelCode it also queues an XML up/down
 * record. A new hotel gets a generated code, and AddInintDataNewHotel fills it with defaults
 * copied from the first stored hotel on a background thread, so the call returns before that copy
 * finishes. Most public methods rewrap any exception in a plain Exception that keeps only the
 * message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MELREVIO.Server.Common;
using MELREVIO.Server.Common.Utils;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.User;
using log4net;
using System.ServiceModel;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService
                                                                , IUserHotelService, IPermissionService, IRoleService
                                                                , IRolePermService, IUserRoleService, IHotelService
                                                                , IHLinkService, IUpdateLogService
                                                                , ISysConstantService, IThStandardService, IHAccounts, IHBusinessService
                                                                , IHBusinessRemarkService, IHSettlementService, IHShiftService
                                                                , IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService
                                                                , IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService
                                                                , IHBillRelatedService, IHPrintHistoryService, IHMessageService
                                                                , IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService
                                                                , IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService
                                                                , IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        /// <summary>
        /// 数据恢复专用---修改酒店分辨率时不传logo
        /// </summary>
        /// <param name="hHotel"></param>
        /// <returns></returns>
        public bool UpdateHHotel_qly(THHotel hHotel)
        {
            // Passes the hotel to the business layer exactly as given. Unlike UpdateHHotel, no
            // HotelCode or LinkCode is filled in from the current user, so the codes the caller
            // set are the ones used.
            try
            {
                bool isSuccess = false;
                isSuccess = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.UpdateHHotel(hHotel);
                return isSuccess;
            }
            catch (Exception e)
            {
                // Rethrowing as a new Exception keeps only the message, so the original exception
                // type and stack trace do not reach the caller. The other wrapped methods in this
                // class follow the same pattern.
                throw new Exception(e.Message);
            }
        }

        //前台机使用
        public bool UpdateHHotel(THHotel hHotel)
        {
            try
            {
                // Only a null code falls back to the logged-in user's value; an empty string is
                // kept as it is. Example: HotelCode null and user HotelCode "H1" resolves to "H1".
                string hotelCode = hHotel.HotelCode == null ? Common.User.GetUser().HotelCode : hHotel.HotelCode;
                string linkCode = hHotel.LinkCode == null ? Common.User.GetUser().LinkCode : hHotel.LinkCode;
                // Writing the resolved codes back onto hHotel lets both the business layer and the
                // caller, who holds the same object, see the filled values.
                hHotel.HotelCode = hotelCode;
                hHotel.LinkCode = linkCode;
                bool isSuccess = false;
                isSuccess = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.UpdateHHotel(hHotel);
                return isSuccess;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 服务端修改酒店信息
        /// </summary>
        /// <param name="hHotel"></param>
        /// <returns></returns>
        public bool UpdateHHotel_Server(THHotel hHotel)
        {
            try
            {
                // Goes through the business layer's UpdateHHotel_Server instead of UpdateHHotel
                // and does no code defaulting; its bool is returned directly.
                return BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.UpdateHHotel_Server(hHotel);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Same body as UpdateHHotel_qly: the hotel is updated as given, and no codes are taken
        /// from the current user.
        /// </summary>
        public bool UpdateHHotel_Sql(THHotel hHotel)
        {
            try
            {
                bool isSuccess = false;
                isSuccess = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.UpdateHHotel(hHotel);
                return isSuccess;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// Private copy of the same unmodified update, callable only from inside this class.
        /// </summary>
        private bool GengxingJh(THHotel hHotel)
        {
            try
            {
                bool isSuccess = false;
                isSuccess = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.UpdateHHotel(hHotel);
                return isSuccess;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        //前台机使用
        public string DeleteHHotel(THHotel hHotel)
        {
            try
            {
                // The caller's HotelCode and LinkCode are always replaced by the current user's,
                // so the delete is issued with the user's codes whatever the caller set.
                string hotelCode = Common.User.GetUser().HotelCode;
                string linkCode = Common.User.GetUser().LinkCode;
                hHotel.HotelCode = hotelCode;
                hHotel.LinkCode = linkCode;
                bool isSuccess = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.DeleteHHotel(hHotel);
                // Maps the business layer's bool to the shared string status constants: SUCCESS on
                // true, ERROR0 on false.
                if (isSuccess)
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 修改连锁logo
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="ObjectId"></param>
        /// <param name="logo"></param>
        /// <returns></returns>
        public bool UpdateLinkLogo(string tabName, long? ObjectId, byte[] logo)
        {
            // Logo bytes live in a THBlob row, and a THObjBlob row links that blob to (tabName,
            // ObjectId) under the "连锁Logo" tag. There are four cases. A link found with a logo
            // given updates the blob. A link found with a null logo deletes the blob and then the
            // link. No link with a logo given creates the blob and then the link. No link with a
            // null logo does nothing and returns false.
            bool isSuccess = false;
            // Only the first matching link row is used if several match. This method has no
            // try/catch, so business-layer exceptions reach the caller unchanged.
            List<THObjBlob> objblobs = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SearchHObjBlob(new THObjBlob { TableName = tabName, ObjectId = ObjectId, Attr = "连锁Logo" });
            if (objblobs.Count > 0)
            {
                if (logo != null)
                {
                    // Updating in place keeps the existing blob id, so the link row needs no
                    // change; CreateTime is reset to now.
                    isSuccess = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.UpdateHBlob(new THBlob
                     {
                         Id = objblobs.First().BlobId,
                         BigBlob = logo,
                         CreateTime = DateTime.Now
                     });
                }
                else
                {
                    // The blob is deleted before its link row. If the blob delete reports false,
                    // the link row stays and ERROR0 is thrown rather than returned.
                    isSuccess = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.DeleteHBlob(new THBlob
                      {
                          Id = objblobs.First().BlobId
                      });
                    if (isSuccess)
                    {
                        // Runs only once the blob is gone, and its result becomes the method's
                        // return value.
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.DeleteHObjBlob(new THObjBlob
                       {
                           Id = objblobs.First().Id
                       });
                    }
                    else
                    {
                        throw new Exception(Constants.ERROR0);
                    }
                }

            }
            else if (logo != null)
            {
                // SaveHBlob returns the new blob id, and any value above -1 counts as a successful
                // insert. Example: id 0 passes, while -1 throws ERROR0.
                long blobId = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.SaveHBlob(new THBlob
                {
                    BigBlob = logo,
                    CreateTime = DateTime.Now
                });
                if (blobId > -1)
                {
                    // The link row ties the new blob to its table and object, so a later call
                    // finds it through SearchHObjBlob and takes the update or delete path.
                    isSuccess = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SaveHObjBlob(new THObjBlob
                    {
                        TableName = tabName,
                        ObjectId = ObjectId,
                        BlobId = blobId,
                        Attr = "连锁Logo"
                    });
                }
                else
                {
                    throw new Exception(Constants.ERROR0);
                }
            }
            return isSuccess;
        }

        #region 后台统一发布新酒店
        //后台统一发布新酒店
        public string UpdateorAddHHotel(THHotel obj)
        {
            try
            {
                // ?? prefers the request's codes and falls back to the current user's. If the
                // chain code is still null, empty or whitespace, the hotel code stands in for it.
                // Example: hotel "H1" with no chain uses "H1" as LinkCode.
                string hotelCode = obj.HotelCode ?? Common.User.GetUser().HotelCode;
                string linkCode = obj.LinkCode ?? Common.User.GetUser().LinkCode;
                if (string.IsNullOrWhiteSpace(linkCode))
                {
                    linkCode = hotelCode;
                }
                // The chain row is needed in both branches for its counters. First() throws if no
                // chain row matches linkCode, and the catch below rewraps that exception.
                THLink link = BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.SearchHLink(new THLink { LinkCode = linkCode }).First();
                obj.HotelCode = hotelCode;
                obj.LinkCode = linkCode;
                
                bool isSuccess = false;
                // A set Id means an existing hotel is edited here; a null Id goes to the creation
                // branch below.
                if (obj.Id != null)//分店修改
                {
                    // Counts every hotel row returned for an empty filter, to compare against the
                    // chain's StationNum.
                    int count = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()).Count();
                    // When the chain has one station, or its station count equals the hotel count,
                    // StationNum is reset from the request as Client_num + 1. Example: Client_num
                    // 3 gives StationNum 4. A null Client_num makes StationNum null.
                    if (link.StationNum == 1 || count == link.StationNum)
                    {
                        link.StationNum = obj.Client_num == null ? null : (obj.Client_num + 1);
                    }
                    else
                    {
                        // Otherwise StationNum moves by the change in this hotel's Client_num
                        // against the stored row. First() throws if hotelCode has no stored row.
                        List<THHotel> hotels = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode });
                        THHotel currhotel = hotels.First();
                        // Equal values leave StationNum alone. Example: stored 2 and requested 5
                        // give b = 3, so StationNum grows by 3.
                        if (currhotel.Client_num != obj.Client_num)
                        {
                            int? b = null;
                            if (obj.Client_num != null && currhotel.Client_num != null)
                            {
                                b = obj.Client_num - currhotel.Client_num;
                            }
                            // A stored row without RegCode adds the full requested Client_num
                            // instead of the difference: stored 2 and requested 5 give b = 5. If
                            // either Client_num is null while RegCode is set, b stays null, and
                            // the lifted addition makes StationNum null.
                            if (currhotel.RegCode == null)
                            {
                                b = obj.Client_num;
                            }
                            link.StationNum = link.StationNum + b;
                        }
                    }
                    // The chain counters are saved first, whatever the result of the hotel update
                    // that follows.
                    BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.UpdateHLink(link);
                    // From here on, each logo step that runs reassigns isSuccess. The returned
                    // status therefore reflects the last step executed, not only the hotel update.
                    isSuccess = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.UpdateHHotel(obj);
                    if (isSuccess)
                    {
                        //的酒店LOGO
                        List<THObjBlob> dhBlobs = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SearchHObjBlob(new THObjBlob { TableName = "t_h_hotel", ObjectId = obj.Id, Attr = "酒店Logo" });
                        // Uses the same blob-plus-link scheme as UpdateLinkLogo, keyed on table
                        // "t_h_hotel", this hotel's Id and the "酒店Logo" tag. It updates, deletes
                        // or creates depending on whether a link exists and whether HotelLogo is
                        // null.
                        if (dhBlobs.Count > 0)
                        {
                            if (obj.HotelLogo != null)
                            {
                                isSuccess = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.UpdateHBlob(new THBlob
                                {
                                    Id = dhBlobs.First().BlobId,
                                    BigBlob = obj.HotelLogo,
                                    CreateTime = DateTime.Now
                                });
                            }
                            else
                            {
                                isSuccess = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.DeleteHBlob(new THBlob
                                {
                                    Id = dhBlobs.First().BlobId
                                });
                                if (isSuccess)
                                {
                                    isSuccess = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.DeleteHObjBlob(new THObjBlob
                                    {
                                        Id = dhBlobs.First().Id
                                    });
                                }
                                else
                                {
                                    throw new Exception(Constants.ERROR0);
                                }
                            }

                        }
                        else if (obj.HotelLogo != null)
                        {
                            long blobId = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.SaveHBlob(new THBlob
                            {
                                BigBlob = obj.HotelLogo,
                                CreateTime = DateTime.Now
                            });
                            if (blobId > -1)
                            {
                                // The new link's ObjectId comes from the first stored hotel with
                                // hotelCode, not from obj.Id. If none is found, the blob stays
                                // saved without a link row and isSuccess keeps its previous value.
                                List<THHotel> hotels = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode });
                                if (hotels.Count > 0)
                                {
                                    isSuccess = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SaveHObjBlob(new THObjBlob
                                    {
                                        TableName = "t_h_hotel",
                                        ObjectId = hotels.First().Id,
                                        BlobId = blobId,
                                        Attr = "酒店Logo"
                                    });
                                }
                            }
                            else
                            {
                                throw new Exception(Constants.ERROR0);
                            }
                        }
                        //酒店二维码Logo
                        List<THObjBlob> dhBarcodeBlobs = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SearchHObjBlob(new THObjBlob { TableName = "t_h_hotel", ObjectId = obj.Id, Attr = "二维码Logo" });
                        // The QR-code logo follows the same four cases with the "二维码Logo" tag and
                        // BarcodeLogo. A false result here can turn isSuccess false even after the
                        // hotel logo step succeeded.
                        if (dhBarcodeBlobs.Count > 0)
                        {
                            if (obj.BarcodeLogo != null)
                            {
                                isSuccess = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.UpdateHBlob(new THBlob
                                {
                                    Id = dhBarcodeBlobs.First().BlobId,
                                    BigBlob = obj.BarcodeLogo,
                                    CreateTime = DateTime.Now
                                });
                            }
                            else
                            {
                                isSuccess = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.DeleteHBlob(new THBlob
                                {
                                    Id = dhBarcodeBlobs.First().BlobId
                                });
                                if (isSuccess)
                                {
                                    isSuccess = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.DeleteHObjBlob(new THObjBlob
                                    {
                                        Id = dhBarcodeBlobs.First().Id
                                    });
                                }
                                else
                                {
                                    throw new Exception(Constants.ERROR0);
                                }
                            }

                        }
                        else if (obj.BarcodeLogo != null)
                        {
                            long blobId = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.SaveHBlob(new THBlob
                            {
                                BigBlob = obj.BarcodeLogo,
                                CreateTime = DateTime.Now
                            });
                            if (blobId > -1)
                            {
                                // As with the hotel logo, the owner id comes from a lookup by
                                // hotelCode, and no match leaves the saved blob without a link
                                // row.
                                List<THHotel> hotels = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode });
                                if (hotels.Count > 0)
                                {
                                    isSuccess = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SaveHObjBlob(new THObjBlob
                                    {
                                        TableName = "t_h_hotel",
                                        ObjectId = hotels.First().Id,
                                        BlobId = blobId,
                                        Attr = "二维码Logo"
                                    });
                                }
                            }
                            else
                            {
                                throw new Exception(Constants.ERROR0);
                            }
                        }
                    }
                }
                else
                {
                    //扩充的起始节点
                    ThreadStart entry = null;//定义线程开始函数
                    {
                        //日期作为生成酒店系统编号的条件
                        string tempTime = Convert.ToString(MELREVIO.Server.Core.Common.Utils.Utils.GetTimeSpan());
                        // A new hotel starts with one client. Its code is "HOTEL" followed by the
                        // string form of Utils.GetTimeSpan().
                        obj.Client_num = 1;
                        obj.HotelCode = "HOTEL" + tempTime;
                        // Version is stamped from the running server's CurrentVersion.
                        obj.Version = MELREVIO.Server.Common.Utils.Utils.CurrentVersion.ToString();
                        isSuccess = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SaveHHotel(obj);
                        // Takes the first hotel of an unfiltered search made after the save. Its
                        // code is the template that AddInintDataNewHotel copies defaults from.
                        // First() throws if the search returns nothing.
                        string u_firsthotlcode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()).First().HotelCode;
                        if (isSuccess)
                        {
                            // HotelNum counts the chain's hotels: null becomes 1, otherwise it is
                            // incremented (2 becomes 3). StationNum is carried over unchanged.
                            int? HotelNum = link.HotelNum;
                            int? StationNum = link.StationNum;
                            if (HotelNum.Equals(null))
                            {
                                HotelNum = 1;
                            }
                            else
                            {
                                HotelNum = HotelNum + 1;
                            }
                            // UpdateHLink receives a fresh THLink with only these fields set, not
                            // the loaded row. ServerDueTime is now and UseDueTime is three years
                            // ahead.
                            THLink thLink = new THLink()
                            {
                                HotelNum = HotelNum,
                                StationNum = StationNum,
                                LinkCode = obj.LinkCode,
                                ServerDueTime = DateTime.Now,
                                UseDueTime = DateTime.Now.AddYears(3),
                                LinkName = link.LinkName
                            };
                            //保存子酒店总数
                            BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.UpdateHLink(thLink);
                            if (entry == null)
                            {
                                // The lambda captures u_firsthotlcode and obj, so the thread sees
                                // obj as this method has modified it, including its generated
                                // HotelCode.
                                entry = () => AddInintDataNewHotel(u_firsthotlcode,obj);//初始化默认值
                            }
                            // IsBackground lets the process exit without waiting for the copy.
                            // This method goes on to save logos and return while template data may
                            // still be copying. Exceptions thrown inside the thread never reach
                            // this method's catch.
                            new Thread(entry) { Name = "初始化酒店常量数据线程", IsBackground = true }.Start();

                            // A new hotel has no link rows yet, so its logos are only created,
                            // with the owner id looked up by the generated obj.HotelCode.
                            if (obj.HotelLogo != null)
                            {
                                long blobId = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.SaveHBlob(new THBlob
                                {
                                    BigBlob = obj.HotelLogo,
                                    CreateTime = DateTime.Now
                                });
                                if (blobId > -1)
                                {
                                    List<THHotel> hotels = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = obj.HotelCode});
                                    if (hotels.Count > 0)
                                    {
                                        isSuccess = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SaveHObjBlob(new THObjBlob
                                        {
                                            TableName = "t_h_hotel",
                                            ObjectId = hotels.First().Id,
                                            BlobId = blobId,
                                            Attr = "酒店Logo"
                                        });
                                    }
                                }
                                else
                                {
                                    throw new Exception(Constants.ERROR0);
                                }
                            }
                            if (obj.BarcodeLogo != null)
                            {
                                long blobId = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.SaveHBlob(new THBlob
                                {
                                    BigBlob = obj.BarcodeLogo,
                                    CreateTime = DateTime.Now
                                });
                                if (blobId > -1)
                                {
                                    List<THHotel> hotels = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = obj.HotelCode });
                                    if (hotels.Count > 0)
                                    {
                                        isSuccess = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SaveHObjBlob(new THObjBlob
                                        {
                                            TableName = "t_h_hotel",
                                            ObjectId = hotels.First().Id,
                                            BlobId = blobId,
                                            Attr = "二维码Logo"
                                        });
                                    }
                                }
                                else
                                {
                                    throw new Exception(Constants.ERROR0);
                                }
                            }
                        }
                    }
                }
                // Both branches end here. The read-back uses the local hotelCode, which for a new
                // hotel is the request's or user's code, not the generated obj.HotelCode.
                if (isSuccess)
                {
                    // Last() throws if nothing matches, and the catch below rewraps that
                    // exception.
                    THHotel qlyhotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).Last();
                    string QlyHotelcode = qlyhotel.QlyHotelCode;
                    // Queues an XML up/down record of type HotelSave only when obj.Id does not
                    // equal null and the stored row has a QlyHotelCode.
                    if (!obj.Id.Equals(null) && !string.IsNullOrEmpty(QlyHotelcode))
                    {
                        // ud carries the stored QlyHotelCode and feeds action(). The first
                        // argument to SaveHXmlUpdown instead carries obj.QlyHotelCode from the
                        // request.
                        THXmlUpdown ud = new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = QlyHotelcode };
                        // The optional LinkHotel.xml under the application's DATA folder decides
                        // the last argument. A //Setings node equal to "1" passes "1"; any other
                        // value, or a missing file, passes an empty string.
                        string xmlFile = AppDomain.CurrentDomain.BaseDirectory + "\\DATA\\LinkHotel.xml";
                        if (File.Exists(xmlFile))
                        {
                            XmlFiles xmlfiles = new XmlFiles(xmlFile);
                            if (xmlfiles.GetNodeValue("//Setings") == "1")
                            {
                                SaveHXmlUpdown(new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = obj.QlyHotelCode },
                                                 Models.Hotel.Bussinesstype.BusinessType.
                                                                                 HotelSave, action(ud, Models.Hotel.Bussinesstype.BusinessType.HotelSave)
                                                                                 , string.Empty, string.Empty, string.Empty, "1");
                            }
                            else
                            {
                                SaveHXmlUpdown(new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = obj.QlyHotelCode },
                                                                               Models.Hotel.Bussinesstype.BusinessType.
                                                                                                               HotelSave, action(ud, Models.Hotel.Bussinesstype.BusinessType.HotelSave),
                                                                                                               string.Empty, string.Empty, string.Empty, string.Empty);
                            }
                        }
                        else
                        {
                            SaveHXmlUpdown(new THXmlUpdown { Hotelcode = hotelCode, QlyHotelcode = obj.QlyHotelCode },
                                    Models.Hotel.Bussinesstype.BusinessType.
                                               HotelSave, action(ud, Models.Hotel.Bussinesstype.BusinessType.HotelSave)
                                               , string.Empty, string.Empty, string.Empty, string.Empty);
                        }
                    }
                    // Returns the shared status constants rather than the bool, as DeleteHHotel
                    // does.
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        #endregion

        #region add 新增并初始化新酒店数据
        //新增并初始化新酒店数据
        public void AddInintDataNewHotel(string u_hotelcode, THHotel obj)
        {
            // Reads the template hotel's data up front. Each list handed to an Add helper below is
            // rewritten with the new hotel's code and saved.
            List<THSysConstant> u_ts = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new THSysConstant() { HotelCode = u_hotelcode });
            List<THRole> throle = BusinessDataAccessFacade.BusinessFacade.HRoleBusiness.SearchHRole(new THRole { HotelCode = u_hotelcode,IsLinkRole=0 });
            List<THSerial> thserial = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.SearchSerial(new THSerial() { HotelCode = u_hotelcode });
            List<THSettlement> u_thsettlement = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.SearchHSettlement(new THSettlement { HotelCode = u_hotelcode });
            IList<Hashtable> u_searchs = BusinessDataAccessFacade.DataAccessFacade.HSysHzDao.SearchInit(new THSysHz { Hotelcode = u_hotelcode });
            List<TUMaleModel> u_malemodel = BusinessDataAccessFacade.DataAccessFacade.UMaleModelDao.SearchUMaleModel(new TUMaleModel { Hotelcode = u_hotelcode });

            #region  add 新建默认标准
            // The new standard code is drawn from the "HSTAND" serial before the template lookup.
            // The medi records below therefore get this code even when no template standard is
            // found.
            string starndcode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo("HSTAND");
            // Finds the template standard by a fixed StandardCode within the template hotel.
            // FirstOrDefault gives null when it is absent, and then no standard is created.
            THStandard stand = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SearchHStandard(new THStandard { HotelCode = u_hotelcode, StandardCode = "HSTAND150117000001" }).FirstOrDefault();//默认参照标准为“HSTAND150117000001”
            if (stand != null)
            {
            // The loaded template object is reused as the new standard. Its code is replaced and
            // fixed default values overwrite its settings, then AddStandart saves it under the new
            // hotel.
            stand.StandardCode = starndcode;
            stand.StandardName = "散客入住";
            stand.DayHalfTime = 15;
            stand.OutTime = DateTime.Parse("2015-06-10 14:01:00.000");
            stand.ChargeWay = "2";
            stand.Remark = "该标准为系统默认数据，用户可以根据实际管理需要进行修改";
            stand.Creater = "admin";
            stand.DayFullTime = 30;
            stand.FullModel = "2";
            stand.OutRoomModel = "2";
            stand.FullLength = 60;
            stand.StartTime = 15;
            stand.IsTopFlag = 0;
            }
            #endregion 默认标准建立完毕 

            #region 初始化创建酒店建立的中介客户信息
            List<TUMedi> medis = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SearchUMedi(new TUMedi() { HotelCode = u_hotelcode }).ToList();
            // Only medi records that have a MediIdentification are copied, and AddMedi points each
            // one at the new standard code.
            List<TUMedi> medis_self = medis.Where(p => (p.MediIdentification != null)).ToList();
            AddMedi(medis_self, obj.HotelCode, starndcode);
            #endregion

            // AddMedi, AddStandart, AddSysconstant and AddMaleMode each catch and log their own
            // exceptions, so a failure in one does not stop the copies after it.
            AddStandart(stand, obj.HotelCode);
            Addinints(u_searchs, obj.HotelCode);
            Addtusetlement(u_thsettlement, obj.HotelCode);
            AddSerials(thserial, obj.HotelCode);
            AddSysconstant(u_ts, obj.HotelCode);
            AddMaleMode(u_malemodel, obj.HotelCode);
        }
        #endregion

        //初始化酒店客户信息
        private void AddMedi(List<TUMedi> medis, string u_hotelcode, string starndcode)
        {

            // Each record is changed in place to the new hotel and standard before SaveUMedi. The
            // first false result ends the loop, leaving earlier records saved and later ones
            // skipped.
            try
            {
                if (medis != null)
                {
                    foreach (TUMedi medi in medis)
                    {
                        medi.HotelCode = u_hotelcode;
                        medi.Standard = starndcode;
                        bool ok = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SaveUMedi(medi);
                        if (!ok)
                        {
                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged through log and swallowed, so AddInintDataNewHotel
                // carries on with the next copy.
                log.Error("新增酒店中介失败:" + e.Message);
            }
            
        }

        //初始化默认公付模板
        private void AddMaleMode(List<TUMaleModel> malemodel, string u_hotelcode)
        {

            // Same pattern for male models: each record gets the new hotel code and is saved. The
            // first false result stops the loop, and exceptions are only logged.
            try
            {
                if (malemodel != null)
                {
                    foreach (TUMaleModel u_malemodel in malemodel)
                    {
                        u_malemodel.Hotelcode = u_hotelcode;
                        bool ok = BusinessDataAccessFacade.BusinessFacade.UMaleModelBusiness.SaveUMaleModel(u_malemodel);
                        if (!ok)
                        {
                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {

                log.Error("新增公付模板失败:" + e.Message);
            }


        }

        //初始化默认会员类型
        private void AddTuMemberType(TUMemberType u_memberts, string u_hotelcode)
        {

            // Single-record variant: gives one member type the new hotel code and saves it. A null
            // argument does nothing, and exceptions are only logged.
            try
            {
                if (u_memberts != null)
                {
                    u_memberts.HotelCode = u_hotelcode;
                    bool ok = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SaveUMemberType(u_memberts);
                    if (!ok)
                    {
                        return;
                    }
                }
            }
            catch (Exception e)
            {

                log.Error("新增默认会员类型失败:" + e.Message);
            }


        }

        //初始化默认标准
        private void AddStandart(THStandard stand, string u_hotelcode)
        {

            try
            {
                // A null stand, meaning the template standard was not found, skips the save with
                // nothing logged.
                if (stand != null)
                {
                    stand.HotelCode = u_hotelcode;
                    bool ok = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SaveHStandard(stand);
                    if (!ok)
                    {
                        return;
                    }
                }
            }
            catch (Exception e)
            {

                log.Error("新增默认会员类型失败:" + e.Message);
            }


        }

        //初始化常量数据
        private void AddSysconstant(List<THSysConstant> u_ts, string u_hotelcode)
        {
            // Each template constant is moved to the new hotel and saved. The first false result
            // ends the loop, and any exception is logged instead of thrown.
            try
            {
                if (u_ts != null)
                {
                    foreach (THSysConstant ts in u_ts)
                    {
                        ts.HotelCode = u_hotelcode;
                        bool ok = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SaveHSysConstant(ts);
                        if (!ok)
                        {
                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("新增酒店的全局参数出错:" + e.Message);
            }

        }

        //初始化权限数据
        private void Addpermission(List<THPermission> thpermission, string u_hotelcode)
        {

            // Permissions are copied the same way: the hotel code is reassigned, each record is
            // saved, the loop stops at the first false result, and exceptions are only logged.
            try
            {
                if (thpermission != null)
                {
                    foreach (THPermission permission in thpermission)
                    {
                        permission.HotelCode = u_hotelcode;
                        bool ok = BusinessDataAccessFacade.BusinessFacade.HPermissionBusiness.SaveHPermission(permission);
                        if (!ok)
                        {
                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {

                log.Error("新增酒店的权限出错:" + e.Message);
            }


        }
    }
}
