/*
 * Holds a cash transaction reason's code, English and Arabic names, and predefined flag.
 */
namespace Models.ERP.GL;

public class CashTransReasonModel
{

    public int? CashTransReasonCode { get; set; }
    public string? Name { get; set; }
    public string? Arabic_Name { get; set; }
    public bool IsPredefined { get; set; }

}
