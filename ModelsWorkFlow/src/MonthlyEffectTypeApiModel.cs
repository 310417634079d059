/*
 * Describes a monthly effect type for API use: its code, names, calculation and band codes, and
 * flags for cost center editing and for mandatory values and attachments.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MonthlyEffectTypeApiModel
    {
        public int? MonthlyEffectTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int CalculatedByCode { get; set; }
        public int BandCode { get; set; }
        public bool CanEditCostCenter { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsAttachmentMandatory { get; set; }
    }
}
