/*
 * Holds one note on a transaction: the note text, its own code and its transaction's code, the
 * source page, and who created it and when.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransactionNotesModel
    {
        public int? TransactionCode { get; set; }
        public int SourcePage { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? TransactionNoteCode { get; set; }
        public string Note { get; set; }
    }
}
