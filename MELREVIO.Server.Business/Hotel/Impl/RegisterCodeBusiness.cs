/*
 * Hands the given code to RegisterCodeDao through the inherited DataAccessFacade and returns its
 * registration code string unchanged.
 */
using log4net;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.Hotel.Impl
{
	public class RegisterCodeBusiness : BusinessDataAccessFacade,IRegisterCodeBusiness
	{

        /// <summary>
        /// 获得注册码
        /// </summary>
        public string GetRegisterCode(string code)
        {
            return DataAccessFacade.RegisterCodeDao.GetRegisterCode(code);
        }

	}
}
