/*
 * Describes a cash transaction type by code, English and Arabic names, predefined flag and effect
 * code.
 */
namespace Models.ERP.GL;

public class CashTransactionTypeModel
{

    public int? CashTransactionTypeCode { get; set; }
    public string? Name { get; set; }
    public string? Arabic_Name { get; set; }
    public bool IsPredefined { get; set; }
    public byte EffectTypeCode { get; set; }

}
