namespace ERPWeb.Areas.Attendance
{
    /// <summary>
    /// A pair of values returned as JSON by the attendance screens, e.g. (succeeded, message).
    /// </summary>
    public class Generic<T1, T2>
    {
        public Generic(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }
    }
}
