/*
 * Holds one lookup entry: an int code, a string code, an Arabic name and a second name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LookUpModel
    {
        public int LookUpCode { get; set; }
        public string LookUpCodeStr { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
