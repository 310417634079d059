using System;

namespace Models.License
{
    /// <summary>
    /// Whether a branch is licensed for a module, and until when.
    /// </summary>
    public class AppModuleBranchModel
    {
        public int? AppModuleBranchCode { get; set; }
        public int BranchId { get; set; }
        public int AppModuleCode { get; set; }
        public string AppModuleName { get; set; }
        public bool IsLicensed { get; set; }
        public DateTime? LicenseEndDate { get; set; }
    }
}
