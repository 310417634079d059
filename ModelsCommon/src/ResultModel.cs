namespace Models.Common
{
    /// <summary>
    /// A two-part result sent back as JSON (for example a success flag and a message).
    /// </summary>
    public class ResultModel<T1, T2>
    {
        public ResultModel() { }

        public ResultModel(T1 result, T2 data)
        {
            Result = result;
            Data = data;
        }

        public T1 Result { get; set; }
        public T2 Data { get; set; }
    }
}
