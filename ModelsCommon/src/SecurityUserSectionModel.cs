/*
 * Links a user, by UserName, to one SectionCode, with IsSelected as its checked state.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class SecurityUserSectionModel : IAuditModel
    {
        public bool IsSelected { get; set; }
        public string SectionCode { get; set; }
        public string UserName { get; set; }
    }
}
