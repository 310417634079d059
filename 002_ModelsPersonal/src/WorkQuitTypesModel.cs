/*
 * Holds an optional work quit type code and its serial string.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class WorkQuitTypesModel
    {
        public int? WorkQuitTypeCode { get; set; }
        public string Serial { get; set; }
    }
}
