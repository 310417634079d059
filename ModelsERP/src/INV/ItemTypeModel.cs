/*
 * Holds an item type: a Name and an Arabic_Name, a nullable ItemTypeCode, a nullable ParentId and
 * Audit data.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class ItemTypeModel
    {
        public string Arabic_Name { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; }
        public int? ItemTypeCode { get; set; }
        public string Name { get; set; }
        public int? ParentId { get; set; }
    }
}
