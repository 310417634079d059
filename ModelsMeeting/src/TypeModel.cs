/*
 * Holds only a nullable TypeCode, so an instance may carry no code.
 */
namespace Models.Meeting
{
    public class TypeModel
    {
        public int? TypeCode { get; set; }
    }
}
