/*
 * Carries only a promotion reason code as a non-nullable integer.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class PromotionReasonModel
    {
        public int PromotionReasonCode { get; set; }
    }
}
