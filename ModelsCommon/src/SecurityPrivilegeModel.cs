/*
 * A privilege with Arabic and English descriptions, an int PrivilegeType and the SystemMenuCode it
 * is tied to.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityPrivilegeModel
    {
        public string DescriptionAR { get; set; }
        public string DescriptionEN { get; set; }
        public int ID { get; set; }
        public int PrivilegeType { get; set; }
        public int SystemMenuCode { get; set; }
    }
}
