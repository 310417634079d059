/*
 * A reject-hiring entry: a nullable code and a single Name.
 */
namespace Models.Recruitment
{
    public class RejectHiringModel
    {
        public int? RejectHiringCode { get; set; }

        public string Name { get; set; }
    }
}
