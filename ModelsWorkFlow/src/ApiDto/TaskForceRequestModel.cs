using System;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>The task force part of a master request; the screen stamps the branch it is sent from.</summary>
    public class TaskForceRequestModel
    {
        public int CurrentBranchCode { get; set; }
    }
}
