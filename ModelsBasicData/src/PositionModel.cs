/*
 * Position keyed by a string code, with English and Arabic names.
 */
namespace Models.BasicData
{
    public class PositionModel
    {
        public string PositionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
