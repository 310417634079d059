namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_VehiclesRequest
    {
        public virtual WF_Direction WF_Direction { get; set; } //#guess?object
        public virtual WF_VehicleType WF_VehicleType { get; set; } //#guess?object
        public bool IsFullDay { get; set; } //#guess
        public DateTime? RequestFromTime { get; set; } //#guess
        public DateTime? RequestToTime { get; set; } //#guess
    }
}
