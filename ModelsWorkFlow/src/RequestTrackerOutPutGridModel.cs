/*
 * One request tracker grid row: request and type codes, a master-request flag and a follow status
 * code, all nullable.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class RequestTrackerOutPutGridModel
    {
        public int? RequestCode { get; set; }
        public int? RequestTypeCode { get; set; }
        public bool? IsMasterRequest { get; set; }
        public byte? FollowStatusCode { get; set; }
    }
}
