/*
 * A lookup entry keyed by the string LookUpCodeStr, with names LookupName and LookupNameAr.
 */
namespace Models.PMS
{
    public class LookUpModel
    {
        public string LookUpCodeStr { get; set; }
        public string LookupName { get; set; }
        public string LookupNameAr { get; set; }
    }
}
