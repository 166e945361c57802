/*
 * Contract for THLink records with a typed search, a Hashtable-row query and several update
 * variants; every write reports its outcome as a bool.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.Business.Hotel
{
    public interface IHLinkBusiness
    {
        List<THLink> SearchHLink(THLink hLink);
        IList<Hashtable> QueryHLink(THLink hLink);
        bool DeleteHLink(THLink hLink);
        bool UpdateHLink(THLink hLink);
        bool UpdateHLink_server(THLink hLink);
        bool UpdateHLink_servers(THLink hLink);
        bool SaveHLink(THLink hLink);
        IList<System.Collections.Hashtable> QueryHLink_qly(System.Collections.Hashtable hLink);
        /// <summary>
        /// UpdateHlink is a separate member from UpdateHLink because C# names are case-sensitive,
        /// and it also takes hotelcode and qly_hotelcode strings.
        /// </summary>
        bool UpdateHlink(THLink hLink, string hotelcode, string qly_hotelcode);
    }
}
