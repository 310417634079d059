/*
 * Carries only a project contract code as a non-nullable integer.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class ProjectsContractModel
    {
        public int ProjectContractCode { get; set; }
    }
}
