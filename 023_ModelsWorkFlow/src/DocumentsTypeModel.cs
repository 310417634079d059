using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class DocumentsTypeModel
    {
        public string Arabic_Name { get; set; } //#guess
        public int DocumentTypeCode { get; set; } //#guess
        public string Name { get; set; } //#guess
    }
}
