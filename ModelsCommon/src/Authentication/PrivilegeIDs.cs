/*
 * Numbers of the privileges a user can hold, one per action on change-section/department requests,
 * fingerprint types, monthly effect types, signatures and work settings. Every member has an
 * explicit value from 1 to 20, so reordering the members leaves the stored numbers unchanged.
 */
namespace Models.Authentication
{
    public enum PrivilegeIDs
    {
        AddChangeSectionDepartRequest = 1,
        AddFingerPrintType = 2,
        AddMonthlyEffectType = 3,
        CancelChangeSectionDepartRequest = 4,
        DeleteChangeSectionDepartRequest = 5,
        DeleteFingerPrintType = 6,
        DeleteMonthlyEffectType = 7,
        EditChangeSectionDepartRequest = 8,
        EditFingerPrintType = 9,
        EditMonthlyEffectType = 10,
        SaveChangeSectionDepartRequest = 11,
        SaveFingerPrintType = 12,
        SaveMonthlyEffectType = 13,
        SaveSignature = 14,
        Signature = 15,
        ViewChangeSectionDepartRequest = 16,
        ViewFingerPrintType = 17,
        ViewMonthlyEffectType = 18,
        WorkSettingsEdit = 19,
        signed = 20
    }
}
