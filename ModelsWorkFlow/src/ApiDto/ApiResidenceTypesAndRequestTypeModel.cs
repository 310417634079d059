/*
 * The residence types on offer, returned together with the request type's print setting in
 * RequestPrint.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiResidenceTypesAndRequestTypeModel
    {
        public List<ResidenceTypeModel> ResidenceTypesNavigation { get; set; }
        public int RequestPrint { get; set; }
    }
}
