namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// Transaction ids of the department set-up screens of the appraisal.
    /// </summary>
    public enum SystemTransactions
    {
        Appraisal_Category_Department_Set_Up = 10311,
        Save_Department_Appraisal_Category = 10312,
        Department_Appraisal_Element_Set_Up = 10313,
        Save_Department_Appraisal_Element_Set_Up = 10314,
        Department_Relationship_Set_Up = 10315,
        Save_Department_Relationship_Set_Up = 10316
    }
}
