/*
 * Registry of business-layer services, with one public auto-property per service interface,
 * grouped by area; each property stays null until something outside this class assigns it.
 * Business classes reach it through the BusinessFacade property they inherit from
 * BusinessDataAccessFacade, so one service can call another without creating it. The using
 * directives sit inside the namespace, so Market, Member, Sms, Hotel, Room, ApiPolice and Common
 * are resolved as sub-namespaces of MELREVIO.Server.Business first.
 */
namespace MELREVIO.Server.Business
{
    using Market;
    using Member;
    using Sms;
    using Hotel;
    using Room;
    using ApiPolice;
    using Common;

    /// <summary>
    /// There is no constructor or logic: reading a property that was never assigned yields null,
    /// and any call through it throws NullReferenceException.
    /// </summary>
    public class BusinessFacade
    {
        /// <summary>
        /// User and Depot are not imported above, so their interfaces are written with the
        /// namespace prefix, here and throughout the Depot and User regions.
        /// </summary>
        public User.IUserBusiness UserBusiness { get; set; }

        public Depot.IWWarehouseBusiness WWarehouseBusiness { get; set; }

        /// <summary>
        /// SerialNoBusiness shares its ISerialNoBusiness type with the ISerialNoBusiness property
        /// in the User region; they are separate slots, so code reading one does not see a value
        /// assigned only to the other.
        /// </summary>
        public ISerialNoBusiness SerialNoBusiness { get; set; }

        public IRegisterCodeBusiness RegisterCodeBusiness { get; set; }
        #region Depot

        public Depot.IWSupplierBusiness WSupplierBusiness { get; set; }


        /// <summary>
        /// WSupplierScheduleBusiness in Depot.Impl implements this interface; both its search and
        /// its query methods return Hashtable rows.
        /// </summary>
        public Depot.IWSupplierScheduleBusiness WSupplierScheduleBusiness { get; set; }

        public Depot.IWGoodsUnitBusiness WGoodsUnitBusiness { get; set; }


        /// <summary>
        /// Implemented by WGoodsCategoryBusiness, which forwards each call to WGoodsCategoryDao.
        /// </summary>
        public Depot.IWGoodsCategoryBusiness WGoodsCategoryBusiness { get; set; }


        /// <summary>
        /// Implemented by WGoodsBusiness; callers choose between SearchWGoods, which returns
        /// Hashtable rows, and SearchTwGoods, which returns typed TWGoods objects.
        /// </summary>
        public Depot.IWGoodsBusiness WGoodsBusiness { get; set; }


        public Depot.IWGoodsStoreBusiness WGoodsStoreBusiness { get; set; }


        public Depot.IWStoreAllotBusiness WStoreAllotBusiness { get; set; }


        /// <summary>
        /// Implemented by WAllotDetailBusiness, a plain passthrough to WAllotDetailDao.
        /// </summary>
        public Depot.IWAllotDetailBusiness WAllotDetailBusiness { get; set; }


        /// <summary>
        /// Goods-in headers and detail rows are served by separate properties, backed by
        /// WGoodsInBusiness and WGoodsInDetailBusiness, which call different DAOs.
        /// </summary>
        public Depot.IWGoodsInBusiness WGoodsInBusiness { get; set; }
        public Depot.IWGoodsInDetailBusiness WGoodsInDetailBusiness { get; set; }


        /// <summary>
        /// Implemented by WGoodsOutBusiness; as with the goods-in pair, headers go through this
        /// property and details go through the separate WGoodsOutDetailBusiness property.
        /// </summary>
        public Depot.IWGoodsOutBusiness WGoodsOutBusiness { get; set; }


        public Depot.IWGoodsOutDetailBusiness WGoodsOutDetailBusiness { get; set; }


        public Depot.IWLossOverflowBusiness WLossOverflowBusiness { get; set; }


        public Depot.IWLossOverflowDetailBusiness WLossOverflowDetailBusiness { get; set; }

        public Depot.IWSaleBusiness WSaleBusiness { get; set; }

        public Depot.IWUnitAccountBusiness WUnitAccountBusiness { get; set; }
        #endregion

        #region Hotel

        /// <summary>
        /// The interfaces in this region are written without a prefix, so each one resolves through
        /// this namespace or one of the using directives above.
        /// </summary>
        public IBankAccountBusiness BankAccountBusiness { get; set; }

        public ILogBusiness LogBusiness { get; set; }

        public IHAccountsBusiness HAccountsBusiness { get; set; }

        public IHBlobBusiness HBlobBusiness { get; set; }

        public IHBusinessBusiness HBusinessBusiness { get; set; }

        public IHBusinessRemarkBusiness HBusinessRemarkBusiness { get; set; }

        public IHCheckinAnalysisByGuestBusiness HCheckinAnalysisByGuestBusiness { get; set; }
        //按适用客户统计入住汇总表

        public IHCheckinAnalysisByStandandBusiness HCheckinAnalysisByStandandBusiness { get; set; }

        // 按房间类型统计入住分析报表
        public IHCheckinAnalysisByRoomtypeBusiness HCheckinAnalysisByRoomtypeBusiness { get; set; }

        public IHDeptBusiness HDeptBusiness { get; set; }

        public IHEmplBusiness HEmplBusiness { get; set; }

        public IHHotelBusiness HHotelBusiness { get; set; }

        public IHLinkBusiness HLinkBusiness { get; set; }

        public IHBillNoMaintenanceBusiness HBillNoMaintenanceBusiness { get; set; }

        public IHBillRelatedBusiness HBillRelatedBusiness { get; set; }

        public IHPrintHistoryBusiness HPrintHistoryBusiness { get; set; }

        public IHObjBlobBusiness HObjBlobBusiness { get; set; }

        public IHPermissionBusiness HPermissionBusiness { get; set; }

        public IHRoleBusiness HRoleBusiness { get; set; }

        public IHRolePermBusiness HRolePermBusiness { get; set; }

        public IHStandardBusiness HStandardBusiness { get; set; }

        public IHSysConstantBusiness HSysConstantBusiness { get; set; }

        public IHSysHzBusiness HSysHzBusiness { get; set; }

        public IHAccountBookBusiness HAccountBookBusiness { get; set; }

        public IHTemplateBusiness HTemplateBusiness { get; set; }

        public IHTemplateDetailBusiness HTemplateDetailBusiness { get; set; }

        public IHUnitAccountBusiness HUnitAccountBusiness { get; set; }

        public IHUserBusiness HUserBusiness { get; set; }

        public IHUserHotelBusiness HUserHotelBusiness { get; set; }

        public IHUserRoleBusiness HUserRoleBusiness { get; set; }

        public IHUpdateLogBusiness HUpdateLogBusiness { get; set; }

        public IHModuleConstBusiness HModuleConstBusiness { get; set; }


        public IHShiftBusiness HShiftBusiness { get; set; }

        public IHXmlUpdownBusiness HXmlUpdownBusiness { get; set; }

        public IHGuestcontrolBusiness HGuestcontrolBusiness { get; set; }

        public IHCreditSettleRecordBusiness HCreditSettleRecordBusiness { get; set; }

        public IHYserverClicentBusiness HYserverClicentBusiness { get; set; }
        #endregion

        #region Room

        /// <summary>
        /// In the Room region, the hour-room service and the special-room service are each followed
        /// by a separate price service on the next property.
        /// </summary>
        public IRAnomalyBusiness RAnomalyBusiness { get; set; }

        public IRBuildingBusiness RBuildingBusiness { get; set; }

        public IRHolidayPriceBusiness RHolidayPriceBusiness { get; set; }

        //小时房
        public IRHourRoomBusiness RHourRoomBusiness { get; set; }

        public IRHourRoomPriceBusiness RHourRoomPriceBusiness { get; set; }
        public IRRepairPlanBusiness RRepairPlanBusiness { get; set; }

        public IRRoomBusiness RRoomBusiness { get; set; }

        public IRRoomStateLogBusiness RRoomStateLogBusiness { get; set; }

        public IRRoomTypeBusiness RRoomTypeBusiness { get; set; }

        //特惠房
        public IRSpecialRoomBusiness RSpecialRoomBusiness { get; set; }

        public IRSpecialRoomPriceBusiness RSpecialRoomPriceBusiness { get; set; }
        #endregion

        #region User

        public User.IRoleModelBusiness RoleModelBusiness { get; set; }


        public User.IUCheckInLogBusiness UCheckInLogBusiness { get; set; }

        public User.IUDepositBusiness UDepositBusiness { get; set; }

        public User.IUGuestBusiness UGuestBusiness { get; set; }

        public User.IUHistoryOrderBusiness UHistoryOrderBusiness { get; set; }

        public User.IULeaseMangerBusiness ULeaseMangerBusiness { get; set; }

        public User.IUMaleModelBusiness UMaleModelBusiness { get; set; }

        public User.IUMalePayBusiness UMalePayBusiness { get; set; }

        public User.IUMediBusiness UMediBusiness { get; set; }

        public User.IUMedRakeBackBusiness UMedRakeBackBusiness { get; set; }

        public User.IUMemberBusiness UMemberBusiness { get; set; }

        public User.IUMemberTypeBusiness UMemberTypeBusiness { get; set; }

        public User.IUOrderBusiness UOrderBusiness { get; set; }

        public User.IUOrderRelaBusiness UOrderRelaBusiness { get; set; }

        public User.IUPayMethodBusiness UPayMethodBusiness { get; set; }

        public User.IUProjectRelaBusiness UProjectRelaBusiness { get; set; }

        public User.IUProtocolPriceBusiness UProtocolPriceBusiness { get; set; }

        public User.IUProtocolUnitBusiness UProtocolUnitBusiness { get; set; }

        public User.IUReserveBusiness UReserveBusiness { get; set; }

        /// <summary>
        /// This has the same type as SerialNoBusiness near the top but is a different property,
        /// named after its interface; whatever wiring fills the facade must assign both if both are
        /// read.
        /// </summary>
        public ISerialNoBusiness ISerialNoBusiness { get; set; }

        public User.IUReserveRoomBusiness UReserveRoomBusiness { get; set; }

        public User.IURoomPriceBusiness URoomPriceBusiness { get; set; }

        public User.IUTaxiRegistraBusiness UTaxiRegistraBusiness { get; set; }
        //拼房信息
        public User.IUTogetherBusiness UTogetherBusiness { get; set; }

        public User.IUUnitMediTypeBusiness UUnitMediTypeBusiness { get; set; }

        public User.IUWakeServiceBusiness UWakeServiceBusiness { get; set; }

        public User.IUTeamBusiness UTeamBusiness { get; set; }
        //客人物品管理
        public User.IUGuestsGoodsManagementBusiness UGuestsGoodsManagementBusiness { get; set; }
        public User.IUBreakfastVoucherBusiness UBreakfastVoucherBusiness { get; set; }
        #endregion


        #region Market
        public IMAccruleBusiness MAccruleBusiness { get; set; }

        public IMPromotionruleBusiness MPromotionruleBusiness { get; set; }
        #endregion


        #region Hotel

        /// <summary>
        /// This is a second Hotel region; region blocks only fold code in the editor, so its
        /// property belongs to the class like any other.
        /// </summary>
        public IHSettlementBusiness HSettlementBusiness { get; set; }

        #endregion


        #region Member

        public IMPromationLogBusiness MPromationLogBusiness { get; set; }


        /// <summary>
        /// Property names are case-sensitive, so this one is TmChangeCardLogBusiness even though
        /// its interface and the neighbouring properties spell the prefix TM.
        /// </summary>
        public ITMChangeCardLogBusiness TmChangeCardLogBusiness { get; set; }


        public ITMStoreValueModeBusiness TMStoreValueModeBusiness { get; set; }


        public ITMAmountPresentRuleBusiness TMAmountPresentRuleBusiness { get; set; }


        public ITMActivitiesBusiness TMActivitiesBusiness { get; set; }


        public ITMPointExchangeRuleBusiness TMPointExchangeRuleBusiness { get; set; }

        public IMPointLogBusiness MPointLogBusiness { get; set; }

        public IMPointExchangeLogBusiness MPointExchangeLogBusiness { get; set; }
        #endregion

        #region SMS

        public ISFieldBusiness SFieldBusiness { get; set; }


        public ISQueueBusiness SQueueBusiness { get; set; }


        public ISRegisterInfoBusiness SRegisterInfoBusiness { get; set; }

        public IStempletBusiness StempletBusiness { get; set; }

        public ISTempletContentBusiness STempletContentBusiness { get; set; }
        #endregion

        /// <summary>
        /// HMessageBusiness and TMRelationMemberStandardBusiness sit outside any region.
        /// </summary>
        public IHMessageBusiness HMessageBusiness { get; set; }
        /// <summary>
        /// 会员折扣表
        /// </summary>
        public ITMRelationMemberStandardBusiness TMRelationMemberStandardBusiness { get; set; }
        #region HInvoiceRecords //发票流水

        /// <summary>
        /// 发票流水
        /// </summary>
        public IHInvoiceRecordsBusiness HInvoiceRecordsBusiness { get; set; }
        # endregion //发票流水
        #region user
        // 活动主表
        public IHEventMainBusiness HEventMainBusiness { get; set; }

        /// <summary>
        /// The region labelled user holds event services, the shared CommonMBusiness and the guest
        /// services, not User-namespace types; none of its types carry the User prefix.
        /// </summary>
        public IHEventPointExchRoomBusiness HEventPointExchRoomBusiness { get; set; }

        public IHEventTargetBusiness HEventTargetBusiness { get; set; }

        public IHEventPointExchRoomLogBusiness HEventPointExchRoomLogBusiness { get; set; }

        /// <summary>
        /// Implemented by CommonMBusiness, whose QueryObjectPage and QueryForCount take any object
        /// plus a statement name, so other services can page or count without a DAO method of their
        /// own.
        /// </summary>
        public ICommonMBusiness CommonMBusiness { get; set; }
        public IHEventRoomPriceBusiness HEventRoomPriceBusiness { get; set; }

        public ITGuestInfoBusinesscs TGuestInfoBusiness { get; set; }
        public ITGuestInfoLogBusiness TGuestInfoLogBusiness { get; set; }
        /// <summary>
        /// This and the next property are implemented by JkGuestBusiness and JkGuestOutBusiness,
        /// each a passthrough to its own DAO.
        /// </summary>
        public IJkGuestBusiness JkGuestBusiness { get; set; }
        public IJkGuestOutBusiness JkGuestOutBusiness { get; set; }
        #endregion
    }
}
