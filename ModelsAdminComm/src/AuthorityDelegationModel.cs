/*
 * One authority delegation record: the authority, the period it covers, a row status, and who
 * created and last changed it and when, each date also as a Hijri string.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class AuthorityDelegationModel
    {
        public int CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public DateTime FromDate { get; set; }
        public int? DelegationCode { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int? AuthorityCode { get; set; }
        /// <summary>
        /// Unlike FromDate, which is non-nullable and always holds a value, ToDate is nullable and
        /// can be empty.
        /// </summary>
        public DateTime? ToDate { get; set; }
        public int RowStatusCode { get; set; }
    }
}
