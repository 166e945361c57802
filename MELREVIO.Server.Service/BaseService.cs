/*
 * Gives services a settable data-access facade and exposes its business facade through a read-only
 * shortcut.
 */
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Business;
namespace MELREVIO.Server.Service
{
    public partial class BaseService
    {
        public BaseService()
        {
        }
        public BusinessDataAccessFacade BusinessDataAccessFacade { get; set; }

        /// <summary>
        /// 业务层门面（BusinessDataAccessFacade.BusinessFacade 的简写）
        /// </summary>
        public BusinessFacade BusinessFacade
        {
            // Reads through on every access, so BusinessDataAccessFacade must be assigned first.
            get { return BusinessDataAccessFacade.BusinessFacade; }
        }
    }
}
