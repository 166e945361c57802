/*
 * Queries system constants and hotels from the hotel service, passing each result array through
 * ServiceChannel.ToCollection to get an observable collection. The three constant queries take the
 * same THSysConstant filter. They differ only in the service operation they call: the standard
 * one, the New one or the LS_ one.
 */
using System.Collections.ObjectModel;
using Model.HotelService;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 酒店服务（HotelService）的调用
    /// </summary>
    public static partial class HotelConnect
    {
        /// <summary>
        /// 按条件查询系统常量
        /// </summary>
        public static ObservableCollection<THSysConstant> SearchHSysConstant(THSysConstant hSys)
        {
            // The array reply goes to ToCollection directly, with no null replacement here, unlike
            // the list-returning wrappers.
            return ServiceChannel.ToCollection(ServiceChannel.Call<ISysConstantService, THSysConstant[]>("HotelService", c => c.SearchHSysConstants(hSys)));
        }

        public static ObservableCollection<THSysConstant> SearchHSysConstantNew(THSysConstant hSys)
        {
            return ServiceChannel.ToCollection(ServiceChannel.Call<ISysConstantService, THSysConstant[]>("HotelService", c => c.SearchHSysConstantsNew(hSys)));
        }

        /// <summary>
        /// 连锁版：按条件查询系统常量
        /// </summary>
        public static ObservableCollection<THSysConstant> LS_SearchHSysConstant(THSysConstant hSys)
        {
            return ServiceChannel.ToCollection(ServiceChannel.Call<ISysConstantService, THSysConstant[]>("HotelService", c => c.LS_SearchHSysConstants(hSys)));
        }

        /// <summary>
        /// 按条件查询酒店列表
        /// </summary>
        public static ObservableCollection<THHotel> SearchHHotelList(THHotel hHotel)
        {
            return ServiceChannel.ToCollection(ServiceChannel.Call<IHotelService, THHotel[]>("HotelService", c => c.SearchHHotel(hHotel)));
        }
    }
}
