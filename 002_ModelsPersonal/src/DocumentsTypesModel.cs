/*
 * Data holder for a document type's nullable code and text serial.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class DocumentsTypesModel
    {
        public int? DocumentTypeCode { get; set; }
        public string Serial { get; set; }
    }
}
