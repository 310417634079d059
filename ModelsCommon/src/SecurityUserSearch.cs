/*
 * Search criteria for users, sent with a PagingRequest that chooses the page.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityUserSearch
    {
        public DALTATOArchitectureBase.Paging.PagingRequest PagingRequest { get; set; }
        public string SrchDivitionCode { get; set; }
        public int? SrchEmpCode { get; set; }
        /// <summary>
        /// Nullable, so this criterion can be left null; SrchIsAdmin, SrchUserCode and
        /// SrchRandomPasswordStatus are not nullable and read 0 when unset.
        /// </summary>
        public int? SrchIsActive { get; set; }
        public int SrchIsAdmin { get; set; }
        /// <summary>
        /// A single location code; SrchLocationCodeList below holds several.
        /// </summary>
        public byte? SrchLocationCode { get; set; }
        public List<byte> SrchLocationCodeList { get; set; }
        public byte SrchRandomPasswordStatus { get; set; }
        public int? SrchSecurityGroupCode { get; set; }
        public int SrchUserCode { get; set; }
        public List<int?> SrchUserEmployees { get; set; }
        public string SrchUserName { get; set; }
        public List<string> SrchUserSections { get; set; }
    }
}
