/*
 * Holds one overtime grid row: a nullable request id, a nullable employee id and a file name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OverTimeRequestGridModel
    {
        public long? OverTimeRequestId { get; set; }
        public int? EmployeeId { get; set; }
        public string FileName { get; set; }
    }
}
