/*
 * Holds the result of one interview invitation of an applying stage: its date, status, a
 * further-interview flag, a result-mail flag, attached files and per-parameter evaluations.
 */
using System;
using System.Collections.Generic;

namespace Models.Recruitment
{
    public class JobApplyingStageDetailModel
    {
        public string NotificationUrl { get; set; }

        public int? JobApplyingStageDetailCode { get; set; }

        public DateTime? InvitationDate { get; set; }

        public int ResultStatus { get; set; }

        public bool HasAnotherInterview { get; set; }

        public bool SentEmailInterviewResult { get; set; }

        public List<JobApplyingStageFileModel> Rec_JobApplyingStageFiles { get; set; }

        /// <summary>
        /// Starts as an empty list so evaluations can be added at once, while
        /// Rec_JobApplyingStageFiles starts null.
        /// </summary>
        public List<JobApplyingStageEvaluationModel> JobApplyingStageEvaluations { get; set; } = new List<JobApplyingStageEvaluationModel>();
    }
}
