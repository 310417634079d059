/*
 * Runs JsonFilterAttribute.OnActionExecuting on a hand-built action context whose request body is
 * JSON. It checks that the action parameter named by Param is replaced with a typed list. Both
 * body shapes, an object holding the list under the parameter's name and a bare array, must bind
 * the same two items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Xunit;

namespace ERPWeb.Tests
{
    public class JsonFilterAttributeTests
    {
        public class Signature
        {
            public int RequestId { get; set; }
            public bool Approved { get; set; }
        }

        /// <summary>
        /// Only the content type and the body stream are overridden; any other HttpRequestBase
        /// member throws NotImplementedException if called.
        /// </summary>
        private sealed class JsonRequest : HttpRequestBase
        {
            private readonly Stream _body;
            public JsonRequest(string body) { _body = new MemoryStream(Encoding.UTF8.GetBytes(body)); }
            public override string ContentType => "application/json; charset=utf-8";
            public override Stream InputStream => _body;
        }

        private sealed class JsonContext : HttpContextBase
        {
            private readonly HttpRequestBase _request;
            public JsonContext(string body) { _request = new JsonRequest(body); }
            public override HttpRequestBase Request => _request;
        }

        /// <summary>
        /// ActionExecutingContext needs an action descriptor, and this one carries only a name and
        /// does nothing when executed.
        /// </summary>
        private sealed class SaveAction : ActionDescriptor
        {
            public override string ActionName => "Save";
            public override ControllerDescriptor ControllerDescriptor => null;
            public override object Execute(ControllerContext controllerContext, IDictionary<string, object> parameters) => null;
            public override ParameterDescriptor[] GetParameters() => new ParameterDescriptor[0];
        }

        private sealed class SignatureController : Controller { }

        /// <summary>
        /// The first body also has an unrelated costCenter property, which must not disturb binding
        /// of the list.
        /// </summary>
        [Theory]
        [InlineData("{\"lstRequestSignatureModel\":[{\"RequestId\":7,\"Approved\":true},{\"RequestId\":8}],\"costCenter\":\"C1\"}")]
        [InlineData("[{\"RequestId\":7,\"Approved\":true},{\"RequestId\":8}]")]
        public void BindsTheListFromTheJsonBody(string body)
        {
            var controllerContext = new ControllerContext(new JsonContext(body), new RouteData(), new SignatureController());
            // The parameter starts as null under the same key the filter writes to.
            var context = new ActionExecutingContext(controllerContext, new SaveAction(), new Dictionary<string, object> { { "lstRequestSignatureModel", null } });

            new JsonFilterAttribute { Param = "lstRequestSignatureModel", JsonDataType = typeof(List<Signature>) }.OnActionExecuting(context);

            var list = Assert.IsType<List<Signature>>(context.ActionParameters["lstRequestSignatureModel"]);
            Assert.Equal(2, list.Count);
            Assert.Equal(7, list[0].RequestId);
            Assert.True(list[0].Approved);
            // The second item has no Approved in the JSON, so it keeps bool's default of false.
            Assert.False(list[1].Approved);
        }
    }
}
