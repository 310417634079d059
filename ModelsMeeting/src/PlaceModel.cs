/*
 * Holds only a nullable PlaceCode, so an instance may carry no code.
 */
namespace Models.Meeting
{
    public class PlaceModel
    {
        public int? PlaceCode { get; set; }
    }
}
