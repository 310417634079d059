/*
 * A trainer: a nullable code, a Name and an Arabic_Name.
 */
namespace Models.Training
{
    public class TrainerModel
    {
        public int? TrainerCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
