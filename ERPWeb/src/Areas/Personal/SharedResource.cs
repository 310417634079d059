/*
 * Declares consecutive privilege ids for five personnel look-up screens, each taking a block of
 * five in the same View, Add, Edit, Save, Delete order.
 */
namespace ERPWeb.Areas.Personal
{
    /// <summary>
    /// Privilege ids of the personnel look-up screens that check SharedResource (from 42001).
    /// </summary>
    public enum SharedResource
    {
        Grade_CanView = 42001,
        Grade_CanAdd = 42002,
        Grade_CanEdit = 42003,
        Grade_CanSave = 42004,
        Grade_CanDelete = 42005,
        /// <summary>
        /// Each block starts five above the previous one, so Grade_CanView 42001 is followed by
        /// MedicalType_CanView 42006.
        /// </summary>
        MedicalType_CanView = 42006,
        MedicalType_CanAdd = 42007,
        MedicalType_CanEdit = 42008,
        MedicalType_CanSave = 42009,
        MedicalType_CanDelete = 42010,
        RelativeTypes_CanView = 42011,
        RelativeTypes_CanAdd = 42012,
        RelativeTypes_CanEdit = 42013,
        RelativeTypes_CanSave = 42014,
        RelativeTypes_CanDelete = 42015,
        Specialization_CanView = 42016,
        Specialization_CanAdd = 42017,
        Specialization_CanEdit = 42018,
        Specialization_CanSave = 42019,
        Specialization_CanDelete = 42020,
        University_CanView = 42021,
        University_CanAdd = 42022,
        University_CanEdit = 42023,
        University_CanSave = 42024,
        /// <summary>
        /// The last id is 42025, so ids up to 42100 stay unused before eSecurityPrivilege starts at
        /// 42101.
        /// </summary>
        University_CanDelete = 42025
    }
}
