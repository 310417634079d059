/*
 * Minimal code-and-name pair taken from the same Tage fields.
 */
namespace Models.Archive
{
    public class ArcTageListDto
    {
        public int TageCode { get; set; }
        public string Name { get; set; }
    }
}
