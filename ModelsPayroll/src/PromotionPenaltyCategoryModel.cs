/*
 * A penalty category's code and name with a count of its penalties, all non-nullable.
 */
using System;
using System.Collections.Generic;

namespace Models.Payroll
{
    public class PromotionPenaltyCategoryModel
    {
        public int PenaltyCategoryCode { get; set; }
        public string PenaltyCategoryName { get; set; }
        public int PenaltiesCount { get; set; }
    }
}
