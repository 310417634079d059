/*
 * Carries one optional trainer code and nothing else.
 */
namespace Models.Training
{
    public class TrainerModel
    {
        public int? TrainerCode { get; set; }
    }
}
