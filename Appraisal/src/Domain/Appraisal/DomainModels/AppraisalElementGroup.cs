using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A named group that appraisal elements are shown under.
    /// </summary>
    public class AppraisalElementGroup
    {
        public int AppraisalElementGroupCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }

        public virtual ICollection<AppraisalElement> AppraisalElements { get; set; }
    }
}
