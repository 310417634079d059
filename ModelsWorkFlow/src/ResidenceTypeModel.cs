/*
 * Holds a residence type's code, names and IsEditable flag, plus whatever create and modify data
 * CreateModifyModel adds; the code and flag are nullable here.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.WorkFlow
{
    public class ResidenceTypeModel : CreateModifyModel
    {
        public int? ResidenceTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? IsEditable { get; set; }
    }
}
