/*
 * The track chosen for an employee's request, with TrackId allowed to be null and the isAdd and
 * IsOverloadBudget flags carried as sent.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiEmployeeTrackModel
    {
        public bool isAdd { get; set; }
        public int? TrackId { get; set; }
        public string TrackName { get; set; }
        public bool IsOverloadBudget { get; set; }
    }
}
