/*
 * Links a security user to an authority at one location and records who created the link and when;
 * only the link's own code and the creation date are nullable.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class SecurityUserAuthorityModel
    {
        public int? SecurityUserAuthorityCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int AuthorityCode { get; set; }
        public int LocationCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
    }
}
