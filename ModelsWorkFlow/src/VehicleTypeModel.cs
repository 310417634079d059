/*
 * Holds a vehicle type's code with its Arabic and English names.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class VehicleTypeModel
    {
        public int VehicleTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
