namespace DALTATO.Integration.Dto
{
    /// <summary>
    /// Privilege ids (SecurityPrivilege rows) of the employee-track, cost-centre and bonus-type screens.
    /// </summary>
    public enum SecurityPrivilegeId
    {
        Employee_Track = 30101,
        Employee_Track_AddNew = 30102,
        Employee_Track_Edit = 30103,
        Employee_Track_Save = 30104,
        Employee_Track_Delete = 30105,
        Employee_Tracks_For_Sections = 30106,
        CostCenter = 30111,
        CostCenterAdd = 30112,
        CostCenterEdit = 30113,
        CostCenterDelete = 30114,
        BonusType = 30121,
        BonusTypeAdd = 30122,
        BonusTypeEdit = 30123,
        BonusTypeDelete = 30124
    }
}
