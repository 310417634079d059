/*
 * Carries only the name of a residence type.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ResidenceRequestModel
    {
        public string ResidenceTypeName { get; set; }
    }
}
