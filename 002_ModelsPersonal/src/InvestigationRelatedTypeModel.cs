/*
 * Data holder with one nullable code, so it may be unset.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class InvestigationRelatedTypeModel
    {
        public int? InvestigationRelatedCode { get; set; }
    }
}
