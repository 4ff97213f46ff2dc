/*
 * Contract for sending a request with named parameters and reading the reply as text.
 */
using System.Collections.Generic;
using System.IO;

namespace WelteTix.RequestHelpers
{
    public interface IHttpRequestHelper
    {
        TextReader SendRequest(string URL, Dictionary<string,string> parameters);
    }
}
