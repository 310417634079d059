namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A user standing as a candidate in a vote.
    /// </summary>
    public partial class VotingCandidate
    {
        [Key]
        public int VotingCandidateCode { get; set; }
        public int SecurityUserCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
