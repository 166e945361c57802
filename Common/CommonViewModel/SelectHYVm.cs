/*
 * Replaces the unit loading with a member query. It fetches members in state 1 that match the card
 * number in the search text, using the page index and page size from Constants, and turns each one
 * into a CheckInCustomer whose name includes its member type name.
 */
using Model;
using Model.HotelService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.CommonViewModel
{
    /// <summary>
    /// 选择客户的会员列表（按卡号查；行的写法同 CheckIn 的 SelectKyViewMode.GetMember）；查询、确定、取消同单位列表
    /// </summary>
    public class SelectHYVm : SelectDWVm
    {
        /// <summary>
        /// Passes no hotel code; the overriding Refresh does not use it.
        /// </summary>
        public SelectHYVm() : base(null)
        {
        }
        public override void Refresh()
        {
            CustomerObc.Clear();
            DataPage<MemberAndGuest> page = UserConnect.QueryUMemberList(new TUMember() { _card_no = string.IsNullOrEmpty(SearchText) ? null : SearchText, _member_state = 1 }, new PageUtil() { _pageIndex = Constants.PageIndex, _pagesize = Constants.Pagesize });
            ObservableCollection<TUMemberType> allTuMenberTypeList = UserConnect.SearchUMemberType(new TUMemberType());
            foreach (MemberAndGuest memberClient in page.List)
            {
                // The member type list is fetched once per refresh and matched by type code; an
                // unknown code leaves the type name empty.
                TUMemberType mtype = allTuMenberTypeList.FirstOrDefault(x => x._type_code == memberClient.TuMember._member_type);
                CheckInCustomer memberInfo = new CheckInCustomer();
                memberInfo.CustomerType = "1";
                memberInfo.MemberType = memberClient.TuMember._member_type;
                memberInfo.CustomerCode = memberClient.TuMember._acc_no;
                // For example, name A, type name T and card 001 give A/(T001).
                memberInfo.CustormerName = memberClient.TuMember._name + "/(" + (mtype != null ? mtype._type_name : "") + memberClient.TuMember._card_no + ")";
                memberInfo.CustormerOther = memberClient.TuMember._card_no;
                memberInfo.ArchivesNo = memberClient.TuMember._archives_no;
                CustomerObc.Add(memberInfo);
            }
        }
    }
}
