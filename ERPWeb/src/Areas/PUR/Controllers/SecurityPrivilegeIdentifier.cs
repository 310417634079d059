namespace ERPWeb.Areas.PUR.Controllers
{
    /// <summary>
    /// Privilege ids of the payment term and quotation comparison screens, in the purchasing's 27200 range.
    /// </summary>
    public enum SecurityPrivilegeIdentifier
    {
        View_Payment_Term = 27221,
        ViewEdit_Payment_Term = 27222,
        Add_Payment_Term = 27223,
        Edit_Payment_Term = 27224,
        Delete_Payment_Term = 27225,
        View_Compare_Purchase_Quotation = 27226
    }
}
