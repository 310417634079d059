/*
 * A journal entry's header: its lines in JournalFooters, its attachments, date, year and month,
 * its status with the status name, and its serials both raw and as display strings.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class JournalHeaderModel
    {
        public List<AttachmentRowDto> AttachmentRows { get; set; }
        public DateTime? JournalDate { get; set; }
        public List<Models.ERP.Common.JournalFooterModel> JournalFooters { get; set; }
        /// <summary>
        /// Typed dynamic, so its runtime type is set by the caller and checked only at run time.
        /// </summary>
        public dynamic JournalHeaderCode { get; set; }
        public string JournalHeaderSerial { get; set; }
        public string JournalHeaderSerialGridStr { get; set; }
        public string JournalHeaderSerialStr { get; set; }
        public int JournalStatus { get; set; }
        public string JournalStatusName { get; set; }
        public string JournalTypeFinancialBranchSerial { get; set; }
        public string JournalTypeFinancialBranchSerialGridStr { get; set; }
        public string JournalTypeFinancialBranchSerialStr { get; set; }
        public int Year { get; set; }
        public int? YearMonth { get; set; }
    }
}
