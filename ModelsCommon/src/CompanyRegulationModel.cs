/*
 * A company regulation kept as a file path, with the creating user and creation date; its code is
 * nullable and it implements IAuditModel.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class CompanyRegulationModel : IAuditModel
    {
        public int? CompanyRegulationCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string FilePath { get; set; }
    }
}
