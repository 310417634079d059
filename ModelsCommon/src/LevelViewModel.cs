/*
 * A job level offered as a selectable choice; its code is an int here.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class LevelViewModel
    {
        public bool IsSelected { get; set; }
        public int LevelCode { get; set; }
        public string LevelName { get; set; }
    }
}
