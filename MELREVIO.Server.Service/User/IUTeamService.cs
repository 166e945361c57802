/*
 * Declares the WCF contract for TUTeam: searches, a paged search, save, update, delete and
 * ChangeMalePay, plus JoinTeam and OutTeam.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Service.User
{
    [ServiceContract]
    public interface IUTeamService
    {
        [OperationContract]
        List<TUTeam> SearchUTeam(TUTeam team);
        [OperationContract]
        List<TUTeam> LS_SearchUTeam(TUTeam team);
        [OperationContract]
        Page<TUTeam> SearchUTeamPage(TUTeam team,PageUtil pageUtil);

        [OperationContract]
        string DeleteUTeam(TUTeam team);
        [OperationContract]
        string UpdateUTeam(TUTeam team);
        [OperationContract]
        string SaveUTeam(TUTeam team);


        [OperationContract]
        string ChangeMalePay(TUTeam team);

        /// <summary>
        /// JoinTeam and OutTeam both take the team and a list of order numbers, so several orders
        /// are passed in one call.
        /// </summary>
        [OperationContract]
        string JoinTeam(TUTeam team, List<string> orderNoList);

        [OperationContract]
        string OutTeam(TUTeam team, List<string> orderNoList);

    }
}
