/*
 * Records a purchase order's status change: the status value, when and by whom it was set, and a
 * comment.
 */
using System;

namespace Models.ERP.PUR
{
    public class PurchaseOrderSignatureModel
    {
        public int PurchasesOrderCode { get; set; }
        public byte Status { get; set; }
        public DateTime? StatusDate { get; set; }
        public int? StatusBy { get; set; }
        public string StatusComment { get; set; }

    }
}
