/*
 * Carries only a nullable health certificate type code.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class HealthCertificateTypeListModel
    {
        public int? HealthCertificateTypeCode { get; set; }
    }
}
