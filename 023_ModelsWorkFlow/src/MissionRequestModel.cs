/*
 * Carries only the id of the employee a mission request is for.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MissionRequestModel
    {
        public int EmployeeId { get; set; }
    }
}
