/*
 * Forwards SMS queue operations to SQueueDao and also exposes two hotel calls that go to
 * HHotelDao. Results are returned unchanged.
 */
using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.Sms;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.Hotel;
namespace MELREVIO.Server.Business.Sms.Impl
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly.
    /// </summary>
    class SQueueBusiness : BusinessDataAccessFacade, ISQueueBusiness
    {
        /// <summary>
        /// Paged search; the PageUtil is handed to the DAO as given.
        /// </summary>
        public IList<TSQueue> SearchSQueue(TSQueue sQueue, PageUtil pageUtil)
        {
            return DataAccessFacade.SQueueDao.SearchSQueue(sQueue, pageUtil);
        }
        public IList<Hashtable> QuerySQueue(TSQueue sQueue)
        {
            return DataAccessFacade.SQueueDao.QuerySQueue(sQueue);
        }
        public bool DeleteSQueue(TSQueue sQueue)
        {
            return DataAccessFacade.SQueueDao.DeleteSQueue(sQueue);
        }
        public bool UpdateSQueue(TSQueue sQueue)
        {
            return DataAccessFacade.SQueueDao.UpdateSQueue(sQueue);
        }
        public bool SaveSQueue(TSQueue sQueue)
        {
            return DataAccessFacade.SQueueDao.SaveSQueue(sQueue);
        }

        /// <summary>
        /// Reads hotels through HHotelDao rather than the queue DAO, passing the THHotel straight
        /// to SearchHHotel.
        /// </summary>
        public List<THHotel> SeachHotelSign(THHotel hHotel)
        {
            return DataAccessFacade.HHotelDao.SearchHHotel(hHotel);
        }

        /// <summary>
        /// Writes through HHotelDao.UpdateHHotel, so it updates the whole hotel record the DAO
        /// maps, not a queue row.
        /// </summary>
        public bool UpdateHotelSign(THHotel hHotel)
        {
            return DataAccessFacade.HHotelDao.UpdateHHotel(hHotel);
        }
    }
}
