/*
 * Constant relative API route strings; being const, their values are compiled into callers.
 */
namespace ERPWeb.IntegrationService
{
    public static class ApiEndPoints
    {
        public const string ApiAuthentication = "Authentication";
        public const string ApiLogin = "Login/Login";
        public const string GetOkFromApi = "WeatherForecast/GetTrue";
    }
}
