/*
 * Holds a cost center status code, English and Arabic names, and audit data.
 */
using Models.Base;

namespace Models.ERP.GL;

public class CostCenterStatusModel
{
    public int CostCenterStatusCode { get; set; }
    public string? Name { get; set; }
    public string? Arabic_Name { get; set; }

    public CreateModifyModel Audit { get; set; }
}
