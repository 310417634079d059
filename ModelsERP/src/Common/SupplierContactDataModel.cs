namespace Models.ERP.Common
{
    /// <summary>
    /// A contact person of a supplier.
    /// </summary>
    public class SupplierContactDataModel
    {
        public int SupplierContactDataCode { get; set; }
        public int SupplierCode { get; set; }
        public string ResponsiblePersonName { get; set; }
        public string Phone1 { get; set; }
        public string Email { get; set; }
    }
}
