/*
 * Lookup record with a nullable PlaceCode, a Name and an Arabic_Name.
 */
namespace Models.Meeting
{
    public class PlaceModel
    {
        public int? PlaceCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
