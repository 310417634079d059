/*
 * A publication: its type and status codes, both nullable, and a title.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.AcademicDto
{
    public class AcademicPublicationModel
    {
        public int? PublicationTypeCode { get; set; }
        public int? PublicationStatusCode { get; set; }
        public string PublicationTitle { get; set; }
    }
}
