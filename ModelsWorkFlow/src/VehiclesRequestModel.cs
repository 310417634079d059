/*
 * Holds a vehicle request's direction, vehicle type name and time window; both times and IsFullDay
 * may be null.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class VehiclesRequestModel
    {
        public string DirectionName { get; set; }
        public bool? IsFullDay { get; set; }
        public DateTime? RequestFromTime { get; set; }
        public DateTime? RequestToTime { get; set; }
        public string VehicleTypeName { get; set; }
    }
}
