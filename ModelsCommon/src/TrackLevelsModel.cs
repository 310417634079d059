/*
 * Holds a single level code as an int and nothing else.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class TrackLevelsModel
    {
        public int LevelCode { get; set; }
    }
}
