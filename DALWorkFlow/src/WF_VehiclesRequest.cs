/*
 * Vehicle request details under a MasterRequestCode: the direction and vehicle type as codes and
 * navigations, an IsFullDay flag, and a nullable RequestFromTime to RequestToTime range.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_VehiclesRequest
    {
        public int MasterRequestCode { get; set; }
        public int DirectionCode { get; set; }
        public int VehicleTypeCode { get; set; }
        public virtual WF_Direction WF_Direction { get; set; }
        public virtual WF_VehicleType WF_VehicleType { get; set; }
        public bool IsFullDay { get; set; }
        public Nullable<System.DateTime> RequestFromTime { get; set; }
        public Nullable<System.DateTime> RequestToTime { get; set; }
    }
}
