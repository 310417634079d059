/*
 * Gathers a candidate's name, the job name, and the files and result details of the interview
 * stages.
 */
using System.Collections.Generic;

namespace Models.Recruitment
{
    public class InterviewDetailslModel
    {
        public string CandidateName { get; set; }

        public string JobName { get; set; }

        public List<JobApplyingStageFileModel> JobApplyingStageFiles { get; set; }

        public List<JobApplyingStageDetailModel> JobApplyingStageDetails { get; set; }
    }
}
