/*
 * Privilege ids for the change-section/department request, fingerprint type, monthly effect type
 * and signature screens, numbered consecutively from 41201 to 41219. Any new member must keep its
 * value unique; 41220 to 41230 are still free before PrivilegeIds begins at 41231.
 */
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the workflow screens that check PrivilegeIDs (from 41201).
    /// </summary>
    public enum PrivilegeIDs
    {
        ViewChangeSectionDepartRequest = 41201,
        AddChangeSectionDepartRequest = 41202,
        EditChangeSectionDepartRequest = 41203,
        SaveChangeSectionDepartRequest = 41204,
        DeleteChangeSectionDepartRequest = 41205,
        CancelChangeSectionDepartRequest = 41206,
        ViewFingerPrintType = 41207,
        AddFingerPrintType = 41208,
        EditFingerPrintType = 41209,
        SaveFingerPrintType = 41210,
        DeleteFingerPrintType = 41211,
        ViewMonthlyEffectType = 41212,
        AddMonthlyEffectType = 41213,
        EditMonthlyEffectType = 41214,
        SaveMonthlyEffectType = 41215,
        DeleteMonthlyEffectType = 41216,
        signed = 41217,
        Signature = 41218,
        SaveSignature = 41219,
    }
}
