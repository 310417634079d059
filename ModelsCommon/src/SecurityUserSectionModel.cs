using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityUserSectionModel
    {
        public bool IsSelected { get; set; }
        public string SectionCode { get; set; }
        public string UserName { get; set; }
    }
}
