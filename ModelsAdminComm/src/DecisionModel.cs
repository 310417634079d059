/*
 * One decision: its date and year, location and optional authority, a draft flag, a serial held as
 * text, its attached DecisionFileModel list, a notification URL and audit fields of who created
 * and changed it.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class DecisionModel
    {
        public int ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        /// <summary>
        /// Each date here comes as a nullable DateTime plus a separate Hijri string; nothing in
        /// this type keeps the two in step.
        /// </summary>
        public DateTime? DecisionDate { get; set; }
        public string DecisionDateHijri { get; set; }
        public int DecisionYear { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int LocationCode { get; set; }
        public int? AuthorityCode { get; set; }
        public bool IsDraft { get; set; }
        public string DecisionSerial { get; set; }
        public List<DecisionFileModel> DecisionFiles { get; set; }
        public string NotificationUrl { get; set; }
        public int? DecisionCode { get; set; }
    }
}
