using System.Collections.Generic;
using System.Collections.ObjectModel;
using Model.UserModels;
using Model.UserService;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 客户服务（UserService）：报表（087）的中介销售业绩
    /// </summary>
    public static partial class UserConnect
    {
        public static ObservableCollection<MediFeatModel> QueryUMediFeat(TUMedi medi)
        {
            return Rows.ToCollection<MediFeatModel>(ServiceChannel.Call<IUnitMediService, Dictionary<object, object>[]>("UserService", c => c.QueryUMediFeat(medi)));
        }
    }
}
