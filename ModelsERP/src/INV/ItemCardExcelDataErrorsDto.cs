/*
 * Reports one item card data error: the serial, the Massage text and the row number.
 */
namespace Models.ERP.INV
{
    public class ItemCardExcelDataErrorsDto
    {
        public string ItemCardSerial { get; set; }
        public string Massage { get; set; }
        public int Row { get; set; }
    }
}
