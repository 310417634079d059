/*
 * Names a general request type category by its nullable code, Name and Arabic_Name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class GeneralRequestTypeCategoryModel
    {
        public int? GeneralRequestTypeCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
