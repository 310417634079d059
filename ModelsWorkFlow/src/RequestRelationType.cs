namespace Models.WorkFlow
{
    /// <summary>
    /// How a request relates to the request it follows: Main is a request of its own (MainType
    /// <see cref="Enums.MasterRequestMainType.Add"/>); a greater MainType follows a parent request.
    /// </summary>
    public enum RequestRelationType : byte
    {
        Main = (byte)Enums.MasterRequestMainType.Add
    }
}
