/*
 * Holds the data for the Destine document: a name, phone, arrival and departure, order number, day
 * count, cashier, remark, service guide lines and BillInfo room rows. Apart from the shared
 * header, every value is plain text or a list set by the caller.
 */
using System.Collections.Generic;

namespace PrintDocument.PrintModel
{
    public class DestinePrintModel : BasePrintModel
    {
        public string Name
        {
            get;
            set;
        }
        public string Remark
        {
            get;
            set;
        }
        private List<string> _serviceGuides;
        /// <summary>
        /// Keeps the assigned list reference, with no copy and no null check.
        /// </summary>
        public List<string> ServiceGuides
        {
            get 
            {
                return _serviceGuides;
            }
            set 
            {
                _serviceGuides = value;
            }
        }
        public List<BillInfo>RoomInfoList
        {
            get;
            set;
        }
        public string Cashier
        {
            get;
            set;
        }
        public string Tel
        {
            get;
            set;
        }
        public string Arrival
        {
            get;
            set;
        }
        public string Departure
        {
            get;
            set;
        }
        public string OrderNo
        {
            get;
            set;
        }
        /// <summary>
        /// DayNum is plain text and is not computed from Arrival and Departure.
        /// </summary>
        public string DayNum
        {
            get;
            set;
        }
      
    }
}
