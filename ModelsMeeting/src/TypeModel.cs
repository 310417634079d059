/*
 * Lookup record with a nullable TypeCode, a Name and an Arabic_Name.
 */
namespace Models.Meeting
{
    public class TypeModel
    {
        public int? TypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
