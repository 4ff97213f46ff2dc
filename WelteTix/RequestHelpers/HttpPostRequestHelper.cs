/*
 * Sends requests through the base helper's three-argument SendRequest with the method fixed to
 * POST, returning its TextReader.
 */
using System.Collections.Generic;
using System.IO;

namespace WelteTix.RequestHelpers
{
    public class HttpPostRequestHelper : HttpRequestHelperBase, IHttpRequestHelper
    {
        public HttpPostRequestHelper()
        {
        }

        public TextReader SendRequest(string URL, Dictionary<string, string> parameters)
        {
            return SendRequest(URL, parameters, "POST");
        }
    }
}
