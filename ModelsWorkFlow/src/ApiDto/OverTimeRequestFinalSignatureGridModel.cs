/*
 * A grid row for one overtime final signature. Every value field is nullable, unlike the matching
 * non-nullable fields of ApiOverTimeRequestFinalSignatureModel, so missing columns bind as null.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class OverTimeRequestFinalSignatureGridModel
    {
        public long? OverTimeRequestFinalSignatureId { get; set; }
        public bool? CantEdit { get; set; }
        public int? Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public int? UserId { get; set; }
        public int? Turn { get; set; }
        public bool? FromSaveIndex { get; set; }
    }
}
