namespace Models.Common
{
    /// <summary>
    /// The value an ajax call gets back as JSON.
    /// </summary>
    public class AjaxResult<T>
    {
        public AjaxResult() { }

        public AjaxResult(T data)
        {
            Data = data;
        }

        public T Data { get; set; }
    }
}
