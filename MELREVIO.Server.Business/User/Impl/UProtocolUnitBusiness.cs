/*
 * Manages protocol units through UProtocolUnitDao, and the search and query methods pass straight
 * through. Saving or updating a unit also keeps a TMRelationMemberStandard row in step. After the
 * unit write succeeds, a standard code is settled for the unit, and a relation row keyed by
 * HotelCode and ArchivesNo, with CustomerType "0", is inserted if none exists or updated
 * otherwise. The boolean returned is then the relation write's result. Both methods also change
 * Standard on the caller's object when they fill in a default.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Member;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Hotel;

namespace MELREVIO.Server.Business.User.Impl
{
    public class UProtocolUnitBusiness : BusinessDataAccessFacade, IUProtocolUnitBusiness
    {

        /// <summary>
        /// 查询协议单位
        /// </summary>
        public List<TUProtocolUnit> SearchUProtocolUnit(TUProtocolUnit uProtocolUnit)
        {
            return DataAccessFacade.UProtocolUnitDao.SearchUProtocolUnit(uProtocolUnit);
        }
        /// <summary>
        /// 查询协议单位优化
        /// </summary>
        public List<TUProtocolUnit> SearchUProtocolUnitNew(TUProtocolUnit uProtocolUnit)
        {
            return DataAccessFacade.UProtocolUnitDao.SearchUProtocolUnitNew(uProtocolUnit);
        }
        /// <summary>
        /// 查询协议单位
        /// </summary>
        public List<TUProtocolUnit> SearchUProtocolUnit_third(TUProtocolUnit uProtocolUnit)
        {
            return DataAccessFacade.UProtocolUnitDao.SearchUProtocolUnit_third(uProtocolUnit);
        }

        /// <summary>
        /// 分页查询协议单位
        /// </summary>
        public List<TUProtocolUnit> SearchUProtocolUnitPage(TUProtocolUnit uProtocolUnit, PageUtil pageUtil)
        {
            return DataAccessFacade.UProtocolUnitDao.SearchUProtocolUnitPage(uProtocolUnit, pageUtil);
        }

        /// <summary>
        /// 查询协议单位
        /// </summary>
        public IList<Hashtable> QueryUProtocolUnit(TUProtocolUnit uProtocolUnit)
        {
            return DataAccessFacade.UProtocolUnitDao.QueryUProtocolUnit(uProtocolUnit);
        }

        /// <summary>
        /// Takes the same TUProtocolUnit filter as QueryUProtocolUnit but calls a separate DAO
        /// query, also returning Hashtable rows.
        /// </summary>
        public IList<Hashtable> QueryUProtocolUnitFeat(TUProtocolUnit uProtocolUnit)
        {
            return DataAccessFacade.UProtocolUnitDao.QueryUProtocolUnitFeat(uProtocolUnit);
        }
        /// <summary>
        /// 删除协议单位
        /// </summary>
        public bool DeleteUProtocolUnit(TUProtocolUnit uProtocolUnit)
        {
            return DataAccessFacade.UProtocolUnitDao.DeleteUProtocolUnit(uProtocolUnit);
        }

        /// <summary>
        /// 更新协议单位
        /// </summary>
        public bool UpdateUProtocolUnit(TUProtocolUnit uProtocolUnit)
        {
            // The stored unit is read before updating so that its old Standard can be kept.
            // FirstOrDefault gives null when no row has this Id, and the method then returns false
            // without writing anything.
            var originalDoclass=DataAccessFacade.UProtocolUnitDao.SearchUProtocolUnit(new TUProtocolUnit() {
                Id=uProtocolUnit.Id
            }).FirstOrDefault();
            if(originalDoclass==null){
                return false;
            }
            var result= DataAccessFacade.UProtocolUnitDao.UpdateUProtocolUnit(uProtocolUnit);

            // When the unit update fails, the relation row is left untouched and false is
            // returned.
            if(result ){
                // A whitespace-only Standard counts as missing here. The stored value is tested
                // with IsNullOrEmpty instead, so a stored whitespace-only Standard is copied back
                // as it is.
                if (string.IsNullOrWhiteSpace(uProtocolUnit.Standard)) {
                    if(string.IsNullOrEmpty(originalDoclass.Standard)){
                        var studards= DataAccessFacade.HStandardDao.SearchHStandard(new THStandard() {
                               HotelCode=uProtocolUnit.HotelCode
                        });
                        // The hotel's standard with the lowest Id becomes the default. For
                        // example, with standards of Id 7, 3 and 12, the code of Id 3 is taken. If
                        // the hotel has no standards, Standard stays blank and that blank value
                        // goes into the relation row.
                        var stardStandard= studards.OrderBy(cc => cc.Id).ToList();
                        if (stardStandard.Count > 0)
                        {
                            // Standard is set after UpdateUProtocolUnit has already run, so the
                            // default reaches only the relation row and not the unit row written
                            // above.
                            uProtocolUnit.Standard = stardStandard.First().StandardCode;
                        }
                    }else{
                        uProtocolUnit.Standard=originalDoclass.Standard;
                    }
                }
                // Existence is checked by HotelCode and ArchivesNo only: a count of zero inserts a
                // new relation row, and any other count updates.
                if (DataAccessFacade.TMRelationMemberStandardDao.SearchTMRelationMemberStandard(new TMRelationMemberStandard()
                    {
                        HotelCode = uProtocolUnit.HotelCode,
                        CustomerCode = uProtocolUnit.ArchivesNo
                    }).Count == 0)
                {
                    // From here result reflects the relation write, so a successful unit update
                    // can still make the method return false.
                    result= DataAccessFacade.TMRelationMemberStandardDao.SaveTMRelationMemberStandard(new TMRelationMemberStandard()
                    {
                        CustomerCode = uProtocolUnit.ArchivesNo,
                        HotelCode = uProtocolUnit.HotelCode,
                        CustomerType = "0",
                        StandardCode = uProtocolUnit.Standard
                    });
                }
                else
                {    
                    result= DataAccessFacade.TMRelationMemberStandardDao.UpdateTMRelationMemberStandard(new TMRelationMemberStandard()
                    {
                        CustomerCode = uProtocolUnit.ArchivesNo,
                        HotelCode = uProtocolUnit.HotelCode,
                        StandardCode = uProtocolUnit.Standard,
                        CustomerType = "0"
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Follows the same flow as UpdateUProtocolUnit without reading the stored unit first. A
        /// blank Standard therefore takes the hotel's lowest-Id standard when one exists, never a
        /// previously stored value.
        /// </summary>
        public bool SaveUProtocolUnit(TUProtocolUnit uProtocolUnit)
        {
            var result= DataAccessFacade.UProtocolUnitDao.SaveUProtocolUnit(uProtocolUnit);

            if (result) {
                if (string.IsNullOrWhiteSpace(uProtocolUnit.Standard))
                {
                        var studards = DataAccessFacade.HStandardDao.SearchHStandard(new THStandard()
                        {
                            HotelCode = uProtocolUnit.HotelCode
                        });
                        var stardStandard = studards.OrderBy(cc => cc.Id).ToList();
                        if (stardStandard.Count > 0)
                        {
                            // Standard is set after SaveUProtocolUnit has run, so the default
                            // reaches the relation row but not the saved unit row.
                            uProtocolUnit.Standard = stardStandard.First().StandardCode;
                        }
                }
                if (DataAccessFacade.TMRelationMemberStandardDao.SearchTMRelationMemberStandard(new TMRelationMemberStandard()
                    {
                        HotelCode = uProtocolUnit.HotelCode,
                        CustomerCode = uProtocolUnit.ArchivesNo
                    }).Count == 0)
                {
                    result= DataAccessFacade.TMRelationMemberStandardDao.SaveTMRelationMemberStandard(new TMRelationMemberStandard()
                    {
                        CustomerCode = uProtocolUnit.ArchivesNo,
                        HotelCode = uProtocolUnit.HotelCode,
                        CustomerType = "0",
                        StandardCode = uProtocolUnit.Standard
                    });
                }
                else
                {
                    result= DataAccessFacade.TMRelationMemberStandardDao.UpdateTMRelationMemberStandard(new TMRelationMemberStandard()
                    {
                        CustomerCode = uProtocolUnit.ArchivesNo,
                        HotelCode = uProtocolUnit.HotelCode,
                        StandardCode = uProtocolUnit.Standard,
                        CustomerType = "0"
                    });
                }
            }

            return result;
        }



        /// <summary>
        /// 单位业绩分析
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public IList<UnitPerformanceTotal> SelectUnitPerformanceTotal(TUProtocolUnit hAccounts)
        {
            // Returns UnitPerformanceTotal rows built by the DAO from the filter fields set on
            // hAccounts.
            return DataAccessFacade.UProtocolUnitDao.SelectUnitPerformanceTotal(hAccounts);
        }
    }
}
