namespace Models.Attendance
{
    /// <summary>
    /// A Wi-Fi network from which attendance may be registered; a WifiNetworkCode marks an existing record.
    /// </summary>
    public class WifiNetworkModel
    {
        public int? WifiNetworkCode { get; set; }

        public string Name { get; set; }

        public string MacAddress { get; set; }
    }
}
