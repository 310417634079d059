/*
 * Describes a document type by integer code and names, with two flags for whether new hire
 * requests show it or require it.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class DocumentsType
    {
        public bool MandatoryInNewHireRequest { get; set; }
        public bool ShowInNewHireRequest { get; set; }
        public string Arabic_Name { get; set; }
        public int DocumentTypeCode { get; set; }
        public string Name { get; set; }
    }
}
