/*
 * Carries one nullable target value type code, which stays null until it is assigned.
 */
namespace Models.PMS
{
    public class TargetValueTypeModel
    {
        public int? TargetValueTypeCode { get; set; }
    }
}
