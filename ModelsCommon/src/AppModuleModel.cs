using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class AppModuleModel
    {
        public int AppModuleCode { get; set; }
        public bool IsLicensed { get; set; }
    }
}
