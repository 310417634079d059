namespace ERPWeb.Helper
{
    /// <summary>
    /// The reply of an inventory screen's ajax call, as JSON: one value.
    /// </summary>
    public class ajaxResult<T1>
    {
        public ajaxResult(T1 item1)
        {
            Item1 = item1;
        }

        public T1 Item1 { get; set; }
    }
}
