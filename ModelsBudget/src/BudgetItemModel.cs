/*
 * A budget item under a budget head, named by BudgetHeadCode, with its calculation way, its names
 * and an attached Excel file carried as raw bytes with its name.
 */
using System;
using System.Collections.Generic;

namespace Models.Budget
{
    public class BudgetItemModel
    {
        public int? BudgetItemCode { get; set; }
        public int? BudgetHeadCode { get; set; }
        public int? CalculatedWayCode { get; set; }
        public string FileName { get; set; }
        public byte[] AttachedExcelFileBytes { get; set; }
        public string CodeNameAr { get; set; }
        public string CodeNameEn { get; set; }
        /// <summary>
        /// Not initialised here, so it stays null until a caller sets it.
        /// </summary>
        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
