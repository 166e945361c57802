/*
 * Gathers one settable reference per data-access interface so callers reach each DAO through a
 * single object, for example facade.JkGuestDao.SaveJkGuest(guest). There is no constructor and no
 * logic: every member is an auto-property with a public setter and no initializer, so each is null
 * until outside code assigns an implementation, and calling through an unassigned one throws
 * NullReferenceException. Because callers see only the interface type, the assigned class decides
 * which mapped statements run; the ApiPolice, Depot and Common DAO classes in this document
 * implement several of these interfaces.
 */
using MELREVIO.Server.DataAccess.User;
using MELREVIO.Server.DataAccess.User.Impl;
using MELREVIO.Server.DataAccess.Room;
using MELREVIO.Server.DataAccess.Room.Impl;
using MELREVIO.Server.DataAccess.Depot;
using MELREVIO.Server.DataAccess.Depot.Impl;
using MELREVIO.Server.DataAccess.Market;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.DataAccess.Market.Impl;
using MELREVIO.Server.Dao.Hotel;
using MELREVIO.Server.DataAccess.Member;
using MELREVIO.Server.DataAccess.Member.Impl;
using MELREVIO.Server.DataAccess.Hotel.Impl;
using MELREVIO.Server.DataAccess.Sms;
using MELREVIO.Server.DataAccess.Sms.Impl;
using MELREVIO.Server.DataAccess.Common;
using MELREVIO.Server.DataAccess.ApiPolice;
using MELREVIO.Server.DataAccess.ApiPolice.Impl;
namespace MELREVIO.Server.DataAccess
{
    /// <summary>
    /// Holds only these references; a value changes only when its setter is called, and nothing
    /// here checks that an assigned implementation is non-null or consistent with the others.
    /// </summary>
    public class DataAccessFacade
    {
        /// <summary>
        /// Each property's type comes from one of the namespaces imported above, so replacing an
        /// implementation, for instance with a test double, changes only the assignment and not the
        /// code that reads the property.
        /// </summary>
        public IUserDao UserDao
        {
            set;
            get;
        }

        /// <summary>
        /// WGoodsDao.SelectTWGoodsStore also filters on a Warehouse_Code copied from its TWGoods
        /// argument, so warehouse codes reach queries that do not go through this property.
        /// </summary>
        public IWWarehouseDao WWarehouseDao
        {
            set;
            get;
        }


        public ISerialNoDao SerialNoDao
        {
            set;
            get;

        }
        public IRegisterCodeDao RegisterCodeDao
        {
            set;
            get;

        }
        /// <summary>
        /// WSupplierScheduleDao.QueryWSupplierSchedule runs TWSupplierScheduleMap.QueryWSupplier
        /// through its own mapped statement, so that lookup never passes through this property.
        /// </summary>
        public IWSupplierDao WSupplierDao
        {
            set;
            get;
        }

        /// <summary>
        /// Implemented by WSupplierScheduleDao, whose SearchWSupplierSchedule and
        /// QueryWSupplierSchedule both return Hashtable rows rather than TWSupplierSchedule
        /// objects, so callers read each value by key.
        /// </summary>
        public ITWSupplierScheduleDao WSupplierScheduleDao
        {
            set;
            get;
        }


        public IWGoodsUnitDao WGoodsUnitDao
        {
            set;
            get;
        }

        /// <summary>
        /// Implemented by WGoodsCategoryDao, which maps its four methods onto TWGoodsCategoryMap
        /// statements and casts the insert result to long.
        /// </summary>
        public IWGoodsCategoryDao WGoodsCategoryDao
        {
            set;
            get;
        }

        /// <summary>
        /// Implemented by WGoodsDao; SearchWGoods gives Hashtable rows while SearchTwGoods gives
        /// typed TWGoods objects, and QueryWGoods and SelectTWGoodsStore build their own Hashtable
        /// parameters, such as noid, HotelCode and GoodsTitle for QueryWGoods.
        /// </summary>
        public IWGoodsDao WGoodsDao
        {
            set;
            get;
        }

        /// <summary>
        /// WGoodsDao.SelectTWGoodsStore runs TWGoodsMap.SelectTWGoodsStore inside WGoodsDao, so
        /// that result does not come through whatever implementation is assigned here.
        /// </summary>
        public IWGoodsStoreDao WGoodsStoreDao
        {
            set;
            get;
        }



        /// <summary>
        /// Listing get before set, as here, or set before get, as above, makes no difference; both
        /// forms are plain auto-properties.
        /// </summary>
        public IWStoreAllotDao WStoreAllotDao
        {
            get;
            set;
        }

        /// <summary>
        /// Implemented by WAllotDetailDao, whose four methods run TWAllotDetailMap statements and
        /// whose SaveWAllotDetail passes a long-cast insert result to Utils.longtobool.
        /// </summary>
        public IWAllotDetailDao WAllotDetailDao
        {
            get;
            set;
        }




        public IWGoodsInDao WGoodsInDao
        {
            get;
            set;
        }


        public IWGoodsInDetailDao WGoodsInDetailDao
        {
            get;
            set;
        }

        public IWGoodsOutDao WGoodsOutDao
        {
            get;
            set;
        }

        public IWGoodsOutDetailDao WGoodsOutDetailDao
        {
            get;
            set;
        }

        public IWLossOverflowDao WLossOverflowDao
        {
            get;
            set;
        }

        public IWLossOverflowDetailDao WLossOverflowDetailDao
        {
            get;
            set;
        }

        public IWSaleDao WSaleDao
        {
            get;
            set;
        }

        public IWUnitAccountDao WUnitAccountDao
        {
            get;
            set;
        }


        public IBankAccountDao BankAccountDao
        {
            get;
            set;
        }


        public ILogDao LogDao
        {
            get;
            set;
        }

        public IHAccountsDao HAccountsDao
        {
            set;
            get;
        }

        public IHAccountBookDao HAccountBookDao
        {
            get;
            set;
        }

        public IHBlobDao HBlobDao
        {
            get;
            set;
        }

        public IHBusinessRemarkDao HBusinessRemarkDao
        {
            get;
            set;
        }

        public IHCheckinAnalysisByGuestDao HCheckinAnalysisByGuestDao
        {
            get;
            set;
        }

        public IHCheckinAnalysisByStandandDao HCheckinAnalysisByStandandDao
        {
            get;
            set;
        }

        public IHCheckinAnalysisByRoomtypeDao HCheckinAnalysisByRoomtypeDao
        {
            get;
            set;
        }
        
        public IHBusinessDao HBusinessDao
        {
            get;
            set;
        }

        public IHDeptDao HDeptDao
        {
            get;
            set;
        }

        public IHEmplDao HEmplDao
        {
            get;
            set;
        }

        public IHHotelDao HHotelDao
        {
            get;
            set;
        }

        public IHLinkDao HLinkDao
        {
            get;
            set;
        }




        public IHBillNoMaintenanceDao HBillNoMaintenanceDao
        {
            set;
            get;
        }

        public IHBillRelatedDao HBillRelatedDao
        {
            set;
            get;
        }

        public IHPrintHistoryDao HPrintHistoryDao
        {
            set;
            get;
        }


        public IHObjBlobDao HObjBlobDao
        {
            set;
            get;
        }


        public IHRoleDao HRoleDao
        {
            set;
            get;
        }


        public IHRolePermDao HRolePermDao
        {
            set;
            get;
        }

        public IHPermissionDao HPermissionDao
        {
            set;
            get;
        }

        public IHStandardDao HStandardDao
        {
            set;
            get;
        }


        public IHSysConstantDao HSysConstantDao
        {
            set;
            get;
        }


        public IHSysHzDao HSysHzDao
        {
            get;
            set;
        }


        public IHTemplateDao HTemplateDao
        {
            get;
            set;
        }


        public IHTemplateDetailDao HTemplateDetailDao
        {
            set;
            get;
        }


        public IHUnitAccountDao  HUnitAccountDao
        {
            get;
            set;
        }

        public IHUserDao HUserDao
        {
            set;
            get;
        }

        public IHUserHotelDao HUserHotelDao
        {
            get;
            set;
        }


        public IHUserRoleDao HUserRoleDao
        {
            get;
            set;
        }

        public IHUpdateLogDao HUpdateLogDao 
        { 
            set; 
            get; 
        }

        public IHModuleConstDao HModuleConstDao
        {
            set;
            get;
        }

        public IHShiftDao HShiftDao
        {
            set;
            get;
        }

        public IHYserverClicentDao HYserverClicentDao
        {
            set;
            get;
        }

        public IHXmlUpdownDao HXmlUpdownDao
        {
            set;
            get;
        }

        public IHGuestcontrolDao HGuestcontroDao
        {
            set;
            get;
        }

        /// <summary>
        /// Written on one line but identical in behaviour to the multi-line properties;
        /// HSettlementDao below is declared the same way.
        /// </summary>
        public IHCreditSettleRecordDao HCreditSettleRecordDao { set; get; }

        public IRAnomalyDao RAnomalyDao
        {
            set;
            get;
        }

        public IRBuildingDao RBuildingDao
        {
            set;
            get;
        }

        public IRHolidayPriceDao RHolidayPriceDao
        {
            set;
            get;
        }

        public IRHourRoomDao RHourRoomDao
        {
            set;
            get;
        }

        public IRHourRoomPriceDao RHourRoomPriceDao
        {
            set;
            get;
        }

        public IRRepairPlanDao RRepairPlanDao
        {
            set;
            get;
        }

        public IRRoomDao RRoomDao
        {
            set;
            get;
        }

        public IRRoomStateLogDao RRoomStateLogDao
        {
            set;
            get;
        }

        public IRRoomTypeDao RRoomTypeDao
        {
            set;
            get;
        }

        public IRSpecialRoomDao RSpecialRoomDao
        {
            set;
            get;
        }

        public IRSpecialRoomPriceDao RSpecialRoomPriceDao
        {
            set;
            get;
        }

        public IRoleModelDao RoleModelDao
        {
            set;
            get;
        }

        public IUCheckInLogDao UCheckInLogDao
        {
            set;
            get;
        }

        public IUDepositDao UDepositDao
        {
            set;
            get;
        }

        public IUGuestDao UGuestDao
        {
            set;
            get;
        }

        public IUHistoryOrderDao UHistoryOrderDao
        {
            set;
            get;
        }

        public IULeaseMangerDao ULeaseMangerDao
        {
            set;
            get;
        }

        public IUMaleModelDao UMaleModelDao
        {
            set;
            get;
        }

        public IUMalePayDao UMalePayDao
        {
            set;
            get;
        }

        public IUMediDao UMediDao
        {
            set;
            get;
        }

        public IUMedRakeBackDao UMedRakeBackDao
        {
            set;
            get;
        }

        public IUMemberDao UMemberDao
        {
            set;
            get;
        }

        public IUMemberTypeDao UMemberTypeDao
        {
            set;
            get;
        }

        public IUOrderDao UOrderDao
        {
            set;
            get;
        }

        public IUOrderRelaDao UOrderRelaDao
        {
            set;
            get;
        }

        public IUPayMethodDao UPayMethodDao
        {
            set;
            get;
        }

        public IUProjectRelaDao UProjectRelaDao
        {
            set;
            get;
        }

        public IUProtocolPriceDao UProtocolPriceDao
        {
            set;
            get;
        }

        public IUProtocolUnitDao UProtocolUnitDao
        {
            set;
            get;
        }

        public IUReserveDao UReserveDao
        {
            set;
            get;
        }

        public IUReserveRoomDao UReserveRoomDao
        {
            set;
            get;
        }

        public IURoomPriceDao URoomPriceDao
        {
            set;
            get;
        }

        public IUTaxiRegistraDao UTaxiRegistraDao
        {
            set;
            get;
        }

        public IUTogetherDao UTogetherDao
        {
            set;
            get;
        }

        public IUUnitMediTypeDao UUnitMediTypeDao
        {
            set;
            get;
        }

        public IUWakeServiceDao UWakeServiceDao
        {
            set;
            get;
        }

        public IUTeamDao UTeamDao
        {
            set;
            get;
        }

        public IUBreakfastVoucherDao BreakfastVoucherDao
        {
            set;
            get;
        }

        public IUGuestsGoodsManagementDao UGuestsGoodsManagementDao
        {
            set;
            get;
        }

        //  市场模块

        public IMAccruleDao MAccruleDao
        {
            set;
            get;
        }

        public IMPromotionruleDao MPromotionruleDao
        {
            set;
            get;
        }

        public IHSettlementDao HSettlementDao { set; get; }

        public IMPromationLogDao MPromationLogDao
        {
            set;
            get;
        }

        public ITMChangeCardLogDao TmChangeCardLogDao
        {
            set;
            get;
        }

        public IMPointLogDao MPointLogDao
        {
            set;
            get;
        }

        public IMPointExchangeLogDao MPointExchangeLogDao
        {
            set;
            get;
        }

        public ITMStoreValueModeDao TMStoreValueModeDao
        {
            set;
            get;
        }

        public ITMAmountPresentRuleDao TMAmountPresentRuleDao
        {
            set;
            get;
        }

        public ITMActivitiesDao TMActivitiesDao
        {
            set;
            get;
        }

        public ITMPointExchangeRuleDao TMPointExchangeRuleDao
        {
            set;
            get;
        }

        public ISFieldDao SFieldDao
        {
            set;
            get;
        }

        public ISQueueDao SQueueDao
        {
            set;
            get;
        }

        public ISRegisterInfoDao SRegisterInfoDao
        {
            set;
            get;
        }

        public ISTempletDao STempletDao 
        {
            set;
            get;
        }

        public IStempletContentDao StempletContentDao
        {
            set;
            get;
        }

        public IHMessageDao HMessageDao
        {
            set;
            get;
        }

        public ITMRelationMemberStandardDao TMRelationMemberStandardDao
        {
            set;
            get;
        }

        //发票记录
        public IHInvoiceRecordsDao HInvoiceRecordsDao
        {
            set;
            get;
        }

        public IHEventMainDao HEventMainDao
        {
            set;
            get;
        }

        public IHEventPointExchRoomDao HEventPointExchRoomDao
        {
            set;
            get;
        }

        public IHEventTargetDao HEventTargetDao
        {
            set;
            get;
        }

        public IHEventPointExchRoomLogDao HEventPointExchRoomLogDao
        {
            set;
            get;
        }
        
        
        //通用MaleDao层
        public ICommonMDao CommonMDao
        {
            // Implemented by CommonMDao, whose QueryObjectPage also writes the total row count
            // into the PageUtil it receives: with 45 matching rows, the PageUtil reports 45 after
            // the call whichever page was returned, while a null PageUtil skips paging and returns
            // all 45 rows.
            set;
            get;
        }


        public IHEventRoomPriceDao HEventRoomPriceDao
        {
            set;
            get;
        }

        /// <summary>
        /// Implemented by TGuestInfoDao, which sends the TGuestInfo argument to TGuestInfoMap
        /// statements, returns searches as List&lt;TGuestInfo&gt; and reports each write as a bool.
        /// </summary>
        public ITGuestInfoDao TGuestInfoDao 
        {
              set; get;
        }

        /// <summary>
        /// Implemented by TGuestInfoLogDao; its SaveTGuestInfoLog casts the insert result to long,
        /// whereas TGuestInfoDao.SaveTGuestInfo casts it to int.
        /// </summary>
        public ITGuestInfoLogDao TGuestInfoLogDao
        {
           set; get;
        }
        /// <summary>
        /// Implemented by JkGuestDao; its delete, update and save methods return only a bool, so
        /// callers using this property never see the number the underlying Execute call returned.
        /// </summary>
        public IJkGuestDao JkGuestDao 
        {
             set; get;
        
        }

        /// <summary>
        /// Implemented by JkGuestOutDao, which follows the JkGuestDao four-method pattern with
        /// JkGuestOutMap statements and the same int cast on insert.
        /// </summary>
        public IJkGuestOutDao JkGuestOutDao 
        {
              set; get;
        }
    }
}
