/*
 * Pairs an establishment code with its Name and Arabic_Name.
 */
namespace Models.WorkFlow
{
    public class EstablishmentModel
    {
        public int EstablishmentCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
