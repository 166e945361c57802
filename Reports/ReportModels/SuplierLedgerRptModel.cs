/*
 * Holds one supplier ledger row: InitialBanlance, Purchases, Returns, DuesPay, SuplierReturns and
 * EndingReturns as floats. None of them is computed from the others.
 */
namespace Reports.ReportModels
{
    public class SuplierLedgerRptModel
    {
        public string Suplier { set; get; }
        public float InitialBanlance { set; get; }
        public float Purchases { set; get; }
        public float Returns { set; get; }
        public float DuesPay { set; get; }
        public float SuplierReturns { set; get; }
        public float EndingReturns { set; get; }
    }
}
