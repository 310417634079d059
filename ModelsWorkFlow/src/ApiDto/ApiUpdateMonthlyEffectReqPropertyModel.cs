using System;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The monthly effect values sent with a signature, stamped with who signed and when;
    /// fromSaveIndex marks an approval straight from the list, which carries only the stamp.
    /// </summary>
    public class ApiUpdateMonthlyEffectReqPropertyModel
    {
        public double? Amount { get; set; }
        public string CostCenter { get; set; }
        public byte? ClosingNumber { get; set; }
        public byte? Period { get; set; }
        public short? PYEAR { get; set; }
        public DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public bool fromSaveIndex { get; set; }
    }
}
