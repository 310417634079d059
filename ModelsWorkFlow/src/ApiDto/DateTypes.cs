namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The calendar a signature date is written in; its value is passed as the Hijri day shift of ConvertDateToHijri.
    /// </summary>
    public enum DateTypes
    {
        Hijri = 0 // value not given by the first commit
    }
}
