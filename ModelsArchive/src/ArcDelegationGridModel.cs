/*
 * Flat row shape for listing delegations. It pairs the user and delegator codes with display names
 * and an optional date range, and it carries no validation attributes.
 */
using Models.Archive.Resources;
using Models.Base;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Archive
{
    public class ArcDelegationGridModel
    {
        public int DelegationId { get; set; }
        public int UserCode { get; set; }
        public string UserName { get; set; }
        public int DelegatorUserCode { get; set; }
        public string DelegationName { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
