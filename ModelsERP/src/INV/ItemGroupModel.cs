/*
 * An inventory item group with names, forming a tree through ParentId. Audit starts null.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class ItemGroupModel
    {
        public string Arabic_Name { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; }
        public int? ItemGroupCode { get; set; }
        public string Name { get; set; }
        public int? ParentId { get; set; }
    }
}
