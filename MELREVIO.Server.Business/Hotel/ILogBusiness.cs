/*
 * A single operation: InsertCreateLog takes a THLog and returns nothing, so callers get no success
 * flag.
 */
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.Business.Hotel
{
    public interface ILogBusiness
    {
        void InsertCreateLog(THLog thLog);
    }
}
