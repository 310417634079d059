using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.License
{
    /// <summary>
    /// The licence of one module for one customer; LicenseNumber is kept encrypted.
    /// </summary>
    public class CustomerModuleLicense
    {
        public int CustomerModuleLicenseCode { get; set; }
        public int CustomerCode { get; set; }
        public int AppModuleCode { get; set; }
        public bool IsLicensed { get; set; }
        public string LicenseNumber { get; set; }
    }
}
