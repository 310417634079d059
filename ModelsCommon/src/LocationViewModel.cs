/*
 * A location offered as a selectable choice; its code is a byte.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class LocationViewModel
    {
        public bool IsSelected { get; set; }
        public byte LocationCode { get; set; }
        public string LocationName { get; set; }
    }
}
