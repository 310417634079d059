/*
 * Data holder with one nullable insurer code, so it may be unset.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class InsurerTypesModel
    {
        public int? InsurerCode { get; set; }
    }
}
