/*
 * Holds one notification stage with Arabic and English names and a flag for sending to HR.
 */
namespace Models.Appraisal
{
    public class NotifEvaluationStageModel
    {
        public int NotifEvaluationStageCode { get; set; }
        public string Arabic_Name { get; set; }

        public string Name { get; set; }
        public bool IsSendToHr { get; set; }
    }
}
