namespace ERPWeb.Helper
{
    /// <summary>
    /// The reply of an inventory screen's ajax call, as JSON: whether it succeeded and its message.
    /// </summary>
    public class ajaxResult<T1, T2>
    {
        public ajaxResult(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }
    }
}
