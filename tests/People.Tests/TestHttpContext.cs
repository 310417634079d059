/*
 * Gives filters and actions an HttpContextBase whose only override is Request. That request
 * answers its method, its Headers and its string indexer from one header collection. The
 * collection holds X-Requested-With set to XMLHttpRequest only when ajax is true.
 */
using System.Collections.Specialized;
using System.Web;

namespace People.Tests
{
    /// <summary>
    /// A request of the given method, sent by script (X-Requested-With) or not, for calling filters and actions directly.
    /// </summary>
    public class TestHttpContext : HttpContextBase
    {
        private readonly TestHttpRequest _request;

        public TestHttpContext(string method, bool ajax)
        {
            _request = new TestHttpRequest(method, ajax);
        }

        public override HttpRequestBase Request => _request;

        private class TestHttpRequest : HttpRequestBase
        {
            private readonly string _method;
            private readonly NameValueCollection _headers = new NameValueCollection();

            public TestHttpRequest(string method, bool ajax)
            {
                _method = method;
                if (ajax)
                {
                    _headers["X-Requested-With"] = "XMLHttpRequest";
                }
            }

            public override string HttpMethod => _method;
            public override NameValueCollection Headers => _headers;
            /// <summary>
            /// The indexer reads only the headers, so a script request shows through both Headers
            /// and this[...]. Any key that isn't there gives null, as NameValueCollection does.
            /// </summary>
            public override string this[string key] => _headers[key];
        }
    }
}
