/*
 * Business layer for THTemplate records. Every method passes its argument to
 * DataAccessFacade.HTemplateDao and returns that DAO's result unchanged, with no state kept here.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Collections;
using log4net;
using MELREVIO.Server.Business;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Common;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    public class HTemplateBusiness : BusinessDataAccessFacade, IHTemplateBusiness
    {
        #region THTemplateBusiness 成员
        public List<THTemplate> SearchHTemplate(THTemplate hTemplate)
        {
            return DataAccessFacade.HTemplateDao.SearchHTemplate(hTemplate);
        }
        public IList<Hashtable> QueryHTemplate(THTemplate hTemplate)
        {
            return DataAccessFacade.HTemplateDao.QueryHTemplate(hTemplate);
        }
        public Boolean DeleteHTemplate(THTemplate hTemplate)
        {
            // The DAO alone decides which rows the passed THTemplate matches for deletion.
            return DataAccessFacade.HTemplateDao.DeleteHTemplate(hTemplate);
        }
        public Boolean UpdateHTemplate(THTemplate hTemplate)
        {
            return DataAccessFacade.HTemplateDao.UpdateHTemplate(hTemplate);
        }
        public Boolean SaveHTemplate(THTemplate hTemplate)
        {
            return DataAccessFacade.HTemplateDao.SaveHTemplate(hTemplate);
        }
        #endregion
    }
}
