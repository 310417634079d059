namespace Models.AdminComm
{
    /// <summary>
    /// The administrative communication mode (AppSettings.ACMode) as the feature screens name it:
    /// AC2018 is the mode 26 of ACMode.
    /// </summary>
    public enum ACModeEnum
    {
        AC2018 = 26
    }
}
