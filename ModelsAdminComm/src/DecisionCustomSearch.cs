/*
 * Filter of an optional decision code and a list of byte location codes.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class DecisionCustomSearch
    {
        public int? DecisionCode { get; set; }
        public List<byte> UserLocations { get; set; }
    }
}
