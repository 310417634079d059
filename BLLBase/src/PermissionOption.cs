namespace BLL.Base
{
    /// <summary>
    /// Privilege ids of the payroll and organisation set-up screens (banks, currencies,
    /// organisational categories), numbered from 8301 after the other privilege lists.
    /// </summary>
    public enum PermissionOption
    {
        View_All_BankList = 8301,
        Add_BankList = 8302,
        Edit_BankList = 8303,
        Delete_BankList = 8304,
        GssCurrenctAccess = 8305,
        Add_gssCurrencyList = 8306,
        Edit_gssCurrencyList = 8307,
        Save_gssCurrencyList = 8308,
        Delete_gssCurrencyList = 8309,
        View_All_Organizational_Categories = 8310,
        Add_Organizational_Categories = 8311,
        Edit_Organizational_Categories = 8312,
        Delete_Organizational_Categories = 8313,
    }
}
