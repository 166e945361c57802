/*
 * Defines access to THStandard records. Here QueryHStandard returns typed THStandard objects
 * rather than Hashtable rows, so both reads share the model type.
 */
using System.Collections.Generic;
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IHStandardDao

    {
        List<THStandard> SearchHStandard(THStandard hStandard);
        List<THStandard> QueryHStandard(THStandard hStandard);
        bool DeleteHStandard(THStandard hStandard);
        bool UpdateHStandard(THStandard hStandard);
        bool SaveHStandard(THStandard hStandard);
    }
}
