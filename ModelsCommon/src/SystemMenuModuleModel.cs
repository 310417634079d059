/*
 * Pairs one menu code with one app module code.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SystemMenuModuleModel
    {
        public int AppModuleCode { get; set; }
        public int SystemMenuCode { get; set; }
    }
}
