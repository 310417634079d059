using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class GeneralRequestTypeCategoryModel
    {
        public int? GeneralRequestTypeCategoryCode { get; set; }
    }
}
