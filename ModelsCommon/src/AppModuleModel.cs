/*
 * A module of the application with English and Arabic names; IsLicensed is the per-module flag
 * that AppSettings.ModulesLicenses holds.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class AppModuleModel : global::Models.Base.IAuditModel
    {
        public int AppModuleCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsLicensed { get; set; }
    }
}
