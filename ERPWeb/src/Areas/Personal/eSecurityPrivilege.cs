namespace ERPWeb.Areas.Personal
{
    /// <summary>
    /// Privilege ids of the promotion, department change and marital status screens (from 42101).
    /// </summary>
    public enum eSecurityPrivilege
    {
        ViewPromotion = 42101,
        AddPromotion = 42102,
        EditPromotion = 42103,
        DeletePromotion = 42104,
        ViewChangeMaritalStatus = 42105,
        AddChangeMaritalStatus = 42106,
        EditChangeMaritalStatus = 42107
    }
}
