using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Business.BusinessManager;
using MELREVIO.Server.Business;
namespace MELREVIO.Server.Service
{
    public class BaseService
    {
        public BaseService()
        {
        }
        public BusinessDataAccessFacade BusinessDataAccessFacade { get; set; }
    }
}
