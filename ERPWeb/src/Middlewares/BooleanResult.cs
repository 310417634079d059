namespace ERPWeb.Middlewares
{
    /// <summary>
    /// The JSON answer of an action that carries one value.
    /// </summary>
    public class BooleanResult<T>
    {
        public BooleanResult(T result)
        {
            Result = result;
        }

        public T Result { get; set; }
    }
}
