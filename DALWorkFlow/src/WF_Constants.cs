namespace DAL.WorkFlow
{
    /// <summary>
    /// Codes of the store transaction workflow as stored in the request and signature rows.
    /// </summary>
    public static class WF_Constants
    {
        /// <summary>
        /// The Approved value of a signature row.
        /// </summary>
        public enum SignatureStatus : byte
        {
            Waiting = 0,
            Approved = 1,
            Rejected = 2
        }

        /// <summary>
        /// The Turn value of a signature row: Fresh is the step whose turn it is now.
        /// </summary>
        public enum RequestSignatureTurn
        {
            Fresh = 0
        }

        /// <summary>
        /// Request type ids of the request type table.
        /// </summary>
        public enum RequestType
        {
            StoreTransactionRequests = 28
        }

        /// <summary>
        /// User type ids of the track steps.
        /// </summary>
        public enum UserType
        {
            StoreKeeper = 12
        }
    }
}
