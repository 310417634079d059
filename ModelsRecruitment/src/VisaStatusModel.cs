/*
 * A visa status: a nullable code and a single Name.
 */
namespace Models.Recruitment
{
    public class VisaStatusModel
    {
        public int? VisaStatusCode { get; set; }

        public string Name { get; set; }
    }
}
