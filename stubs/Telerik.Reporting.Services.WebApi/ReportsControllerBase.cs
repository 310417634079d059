// Stand-in for Telerik Reporting's ReportsControllerBase (Telerik.Reporting.Services.WebApi), which no registry
// serves. A report service controller sets its configuration; a GET with ?report=<the string its resolver
// reads> resolves the report and answers the rendered document (the stand-in renderer writes the report's
// data as CSV text).
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using Telerik.Reporting.Processing;
using Telerik.Reporting.Services;

namespace Telerik.Reporting.Services.WebApi
{
    public abstract class ReportsControllerBase : ApiController
    {
        public ReportServiceConfiguration ReportServiceConfiguration { get; set; }

        [HttpGet]
        public HttpResponseMessage GetDocument(string report)
        {
            var source = ReportServiceConfiguration?.ReportResolver?.Resolve(report);
            if (source == null)
                return Request.CreateResponse(HttpStatusCode.NotFound);

            var result = new ReportProcessor().RenderReport("CSV", source, null);
            var response = new HttpResponseMessage(HttpStatusCode.OK) { Content = new ByteArrayContent(result.DocumentBytes) };
            response.Content.Headers.ContentType = new MediaTypeHeaderValue(result.MimeType);
            response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
            {
                FileName = (string.IsNullOrEmpty(result.DocumentName) ? "report" : result.DocumentName) + "." + result.Extension
            };
            return response;
        }
    }
}
