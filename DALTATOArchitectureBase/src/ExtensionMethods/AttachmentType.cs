namespace DALTATOArchitectureBase.ExtensionMethods
{
    /// <summary>
    /// The folder (three digits) of a request's attachments under the workflow folder: the code of its request type.
    /// </summary>
    public enum AttachmentType
    {
        PenaltyRequest = 13 // value not given by the first commit (RequestType.PenaltyRequest)
    }
}
