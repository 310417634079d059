namespace BLL.Personal
{
    /// <summary>
    /// Page numbers of the screens whose privileges are the page number times ten plus the action digit.
    /// </summary>
    public enum SystemPages
    {
        CompensationRequestForADayOfRestSignature = 4195 // value not given by the first commit
    }
}
