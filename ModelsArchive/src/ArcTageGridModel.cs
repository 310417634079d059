/*
 * Row shape listing a Tage record's code, name and description, with no validation.
 */
namespace Models.Archive
{
    public class ArcTageGridModel
    {
        public int TageCode { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
