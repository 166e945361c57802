/*
 * Pairs a guest record with that guest's history orders, for one row showing both.
 */
using System.Collections.ObjectModel;
using Model.UserService;

namespace GuestInformation.ViewModel
{
    /// <summary>
    /// 客人及其历史入住
    /// </summary>
    public class GuestModel
    {
        public TUGuest TuGuest { get; set; }
        public ObservableCollection<TUHistoryOrder> HistoryOrderObc { get; set; }
    }
}
