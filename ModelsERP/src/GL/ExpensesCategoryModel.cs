/*
 * An expenses category with names. Its code is typed dynamic, so any value may be stored in it.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class ExpensesCategoryModel
    {
        public dynamic ExpensesCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
