/*
 * Base class holding the two settable facades that every business class here inherits.
 */
using MELREVIO.Server.DataAccess;

namespace MELREVIO.Server.Business
{
    public class BusinessDataAccessFacade
    {
        public DataAccessFacade DataAccessFacade { get; set; }

        public BusinessFacade BusinessFacade { get; set; }
    }
}
