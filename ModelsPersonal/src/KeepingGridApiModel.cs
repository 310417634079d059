/*
 * Mirrors KeepingApiSaveModel with every field nullable, so a grid row can leave any value empty.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class KeepingGridApiModel
    {
        public int? KeepingCode { get; set; }
        public int? Serial { get; set; }
        public int? EmployeeCode { get; set; }
        public DateTime? FromDate { get; set; }
    }
}
