namespace Models.AdminComm
{
    /// <summary>
    /// The administrative communication mode of the branch (ConfigParameter "ACMode", AppSettings.ACMode).
    /// In mode 26 every location must have its AC authority: the screens refuse to route a
    /// correspondence while the user's location has none (the same check other screens make with the
    /// literal 26). The dashboard and the incoming screens name that mode differently.
    /// </summary>
    public enum ACMode
    {
        OnLocation = 26,
        ACExistTowStages = 26
    }
}
