/*
 * Holds a nullable health certificate type code and whether the type may be edited.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class HealthCertificateTypeModel
    {
        public int? HealthCertificateTypeCode { get; set; }
        public bool IsEditable { get; set; }
    }
}
