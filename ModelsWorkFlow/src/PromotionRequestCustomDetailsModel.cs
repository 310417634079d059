/*
 * Bundles a promotion request with the employee's details, a position and the request type, as a
 * single object.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PromotionRequestCustomDetailsModel
    {
        public Models.Personal.EmployeeModel EmployeeInfo { get; set; }
        public ApiPromotionRequestModel PromotionRequest { get; set; }
        public Models.Personal.PositionModel Position { get; set; }
        public RequestTypeModel RequestType { get; set; }
    }
}
