/*
 * Offer parameter group lookup row with its code and its name.
 */
namespace Models.Recruitment
{
    public class JobOfferParameterGroupModel
    {
        public int JobOfferParameterGroupCode { get; set; }

        public string Name { get; set; }
    }
}
