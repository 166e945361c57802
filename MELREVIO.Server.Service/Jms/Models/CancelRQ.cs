/*
 * Request to cancel an order, identified by both order ids and authenticated with the BookRQ token
 * type, with a reason and a hard-cancel flag.
 */
using System;

namespace MELREVIO.Server.Service.Jms.Models
{
    [Serializable]
    public class CancelRQ
    {
        public AuthenticationToken AuthenticationToken { get; set; }
        public long TaoBaoOrderId { get; set; }
        public string OrderId { get; set; }
        public string Reason { get; set; }
        public string CancelId { get; set; }
        public bool HardCancel { get; set; }
    }
}
