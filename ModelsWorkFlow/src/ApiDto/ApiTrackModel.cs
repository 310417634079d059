/*
 * A track as the request screens see it, with its name in two languages, its position, HR status,
 * contract end date, cost centre and flags.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiTrackModel
    {
        /// <summary>
        /// When null, SetFactoryBeforeEdit leaves the request's TrackCode unchanged.
        /// </summary>
        public int? TrackId { get; set; }
        public bool IsOrdered { get; set; }
        public bool AllowSkipMainTrack { get; set; }
        public string PositionName { get; set; }
        public bool Hrstatus { get; set; }
        public int? HrstatusCode { get; set; }
        public DateTime? ContractEndDate { get; set; }
        public string CostCenter { get; set; }
        public string CostCenterName { get; set; }
        public string TrackName { get; set; }
        /// <summary>
        /// SetFactoryBeforeEdit shows TrackName to Arabic users and this name to all others.
        /// </summary>
        public string TrackNameEn { get; set; }
        public bool IsOverloadBudget { get; set; }
    }
}
