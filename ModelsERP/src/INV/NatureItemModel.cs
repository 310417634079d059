/*
 * Carries a single Arabic_Name string, which is null unless assigned.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class NatureItemModel
    {
        public string Arabic_Name { get; set; }
    }
}
