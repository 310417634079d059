namespace Models.Personal
{
    /// <summary>
    /// A request type whose signatures a delegation hands over, with its name in the screen's language.
    /// </summary>
    public class EmpDelegationDetailModel
    {
        public int DelegationTypeId { get; set; }
        public string RequestTypeName { get; set; }
    }
}
