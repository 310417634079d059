/*
 * One band of a promotion's pay change, pairing OldAmount with NewAmount under the request's
 * PromotionRequestCode.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_PromotionRequestDetail
    {
        public int PromotionRequestDetailCode { get; set; }
        public int PromotionRequestCode { get; set; }
        public byte BandCode { get; set; }
        public decimal OldAmount { get; set; }
        public decimal NewAmount { get; set; }
    }
}
