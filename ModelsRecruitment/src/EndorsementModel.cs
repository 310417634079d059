/*
 * Endorsement lookup row with its code, name and a free description.
 */
namespace Models.Recruitment
{
    public class EndorsementModel
    {
        public int EndorsementCode { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
