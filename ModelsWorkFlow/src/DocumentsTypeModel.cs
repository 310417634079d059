/*
 * One document type: its integer code, its Arabic_Name and its Name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class DocumentsTypeModel
    {
        public string Arabic_Name { get; set; }
        public int DocumentTypeCode { get; set; }
        public string Name { get; set; }
    }
}
