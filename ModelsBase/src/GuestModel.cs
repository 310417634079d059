namespace Models.Base
{
    /// <summary>
    /// A guest category of the basic data.
    /// </summary>
    public class GuestModel
    {
        /// <summary>
        /// Null for a guest that is not saved yet.
        /// </summary>
        public int? GuestCode { get; set; }
    }
}
