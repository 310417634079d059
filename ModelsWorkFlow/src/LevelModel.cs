/*
 * Describes one level by a byte code and three name strings: Arabic_Name, LevelName and Name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LevelModel
    {
        public string Arabic_Name { get; set; }
        public string LevelName { get; set; }
        public string Name { get; set; }
        public byte LevelCode { get; set; }
    }
}
