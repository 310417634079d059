/*
 * Groups a list of combined vacation requests with a single airline code, which may be null.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class CustomVacationAndAirlineModel
    {
        public List<ApiCombinedVacationsRequestModel> CombinedVacationRequests { get; set; }
        public int? AirlineCode { get; set; }
    }
}
