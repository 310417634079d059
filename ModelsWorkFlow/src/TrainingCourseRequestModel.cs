namespace Models.WorkFlow
{
    /// <summary>
    /// The training course part of a master request; a request that follows another shows its parent's.
    /// </summary>
    public class TrainingCourseRequestModel
    {
        public int? MasterRequestCode { get; set; }
    }
}
