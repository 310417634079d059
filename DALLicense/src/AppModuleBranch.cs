using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.License
{
    /// <summary>
    /// The licence of one module for one branch; LicenseNumber is kept encrypted.
    /// </summary>
    public class AppModuleBranch
    {
        public int AppModuleBranchCode { get; set; }
        public int BranchId { get; set; }
        public int AppModuleCode { get; set; }
        public bool IsLicensed { get; set; }
        public string LicenseNumber { get; set; }
    }
}
