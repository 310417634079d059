/*
 * A company domain: a nullable code and a single Name.
 */
namespace Models.Recruitment
{
    public class CompanyDomainModel
    {
        public int? CompanyDomainCode { get; set; }

        public string Name { get; set; }
    }
}
