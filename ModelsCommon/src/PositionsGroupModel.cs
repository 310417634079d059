/*
 * A position group's integer code with its English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class PositionsGroupModel
    {
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int PositionGroupCode { get; set; }
    }
}
