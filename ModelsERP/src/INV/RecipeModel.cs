/*
 * Holds one nullable RecipeCode, which stays null until a value is assigned.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class RecipeModel
    {
        public int? RecipeCode { get; set; }
    }
}
