using System;

namespace Models.License
{
    /// <summary>
    /// Whether a customer is licensed for a module, and until when.
    /// </summary>
    public class CustomerModuleLicenseModel
    {
        public int? CustomerModuleLicenseCode { get; set; }
        public int CustomerCode { get; set; }
        public int AppModuleCode { get; set; }
        public string AppModuleName { get; set; }
        public bool IsLicensed { get; set; }
        public DateTime? LicenseEndDate { get; set; }
    }
}
