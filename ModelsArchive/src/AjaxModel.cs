namespace Models.Archive
{
    /// <summary>
    /// The value an ajax call of the archive screens gets back as JSON.
    /// </summary>
    public class AjaxModel<T>
    {
        public AjaxModel() { }

        public AjaxModel(T data)
        {
            Data = data;
        }

        public T Data { get; set; }
    }
}
