namespace DALTATOWebClients.Services
{
    /// <summary>
    /// A result sent back as JSON: Result is the success flag, Data what goes with it (e.g. the message).
    /// </summary>
    public class ResultWithData<T1, T2>
    {
        public ResultWithData() { }

        public ResultWithData(T1 result, T2 data)
        {
            Result = result;
            Data = data;
        }

        public T1 Result { get; set; }

        public T2 Data { get; set; }
    }
}
