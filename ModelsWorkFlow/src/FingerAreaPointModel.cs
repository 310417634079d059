/*
 * One geographic point as latitude and longitude doubles, the item type of FingerAreaModel's point
 * list.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerAreaPointModel
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
