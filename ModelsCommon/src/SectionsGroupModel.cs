/*
 * A section group with an int code and a Name and Arabic_Name pair.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SectionsGroupModel
    {
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int SectionGroupCode { get; set; }
    }
}
