using System;

namespace Models.BasicData
{
    /// <summary>
    /// One organisation unit a security user may see.
    /// </summary>
    public class OrgStructureUserPrivilegeModel
    {
        public int SecurityUserCode { get; set; }

        public int? OrganizationStructureCode { get; set; }

        public int CreatedBy { get; set; }

        public DateTime CreationDate { get; set; }

        public string CreationDateHijri { get; set; }
    }
}
