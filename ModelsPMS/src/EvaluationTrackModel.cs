/*
 * Holds a nullable track code together with Name and Arabic_Name strings.
 */
namespace Models.PMS
{
    public class EvaluationTrackModel
    {
        public int? EvaluationTrackCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
