/*
 * A division group with an integer code and English and Arabic names.
 */
namespace Models.Common
{
    public class DivisionsGroupModel
    {
        public string Arabic_Name { get; set; }
        public int DivisionGroupCode { get; set; }
        public string Name { get; set; }
    }
}
