/*
 * Band salary lookup row with its code and English and Arabic names.
 */
namespace Models.Recruitment
{
    public class BandSalaryModel
    {
        public int BandCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
