/*
 * Holds the general request part of a request: the type code, a nullable category code, an address
 * and a GeneralType string.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class GeneralsRequestModel
    {
        public int GeneralRequestTypeCode { get; set; }
        public int? GeneralRequestTypeCategoryCode { get; set; }
        public string Address { get; set; }
        public string GeneralType { get; set; }
    }
}
