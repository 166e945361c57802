/*
 * Declares the WCF contract for THAccountBook records. It has two update operations, plus insert
 * and delete, each reporting a bool. A search returns a Page of THAccountBook.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.ServiceModel.Syndication;

using MELREVIO.Server.DataAccess;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;


namespace MELREVIO.Server.Service.Hotel
{
    [ServiceContract]
    public interface IHAccountBookService
    {
        [OperationContract]
        bool UpdateHAccountBook(THAccountBook hMessage);

        [OperationContract]
        bool UpdateTHAccountBookNew(THAccountBook hMessage);

        [OperationContract]
        bool InsertHAccountBook(THAccountBook hMessage);

        [OperationContract]
        bool DeleteHAccountBook(THAccountBook hAccounts);

        /// <summary>
        /// The paging settings travel in PageUtil beside the THAccountBook filter, and the result
        /// arrives wrapped in Page.
        /// </summary>
        [OperationContract]
        Page<THAccountBook> SearchHAccountBook(THAccountBook hAccounts, PageUtil pageUtil);
    }
}
