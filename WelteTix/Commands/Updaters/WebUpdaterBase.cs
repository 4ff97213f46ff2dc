/*
 * Base for classes that fetch data over HTTP and turn the response text into a result of type T.
 * Run stores the URL, parameters and method in fields and then calls OnSendRequest. OnSendRequest
 * sends the request and hands the response reader to the subclass's ConvertResponseToResult.
 */
using System.Collections.Generic;
using System.IO;
using WelteTix.RequestHelpers;

namespace WelteTix.Commands.Updaters
{
    public abstract class WebUpdaterBase<T>
    {
        string _url;
        Dictionary<string, string> _parameters;
        string _method;

        protected T Run(string url, Dictionary<string, string> parameters, string method)
        {
            _url = url;
            _parameters = parameters;
            _method = method;

            return OnSendRequest();
        }

        protected virtual T OnSendRequest()
        {
            IHttpRequestHelper helper=null;
            // Only the exact string GET picks a GET request; any other method, including "get" or
            // null, sends a POST.
            if (_method == "GET")
            {
                helper = new HttpGetRequestHelper();
            }
            else
            {
                helper = new HttpPostRequestHelper();
            }
            TextReader reader = helper.SendRequest(_url, _parameters);

            return ConvertResponseToResult(reader);
        }

        protected abstract T ConvertResponseToResult(TextReader stream);
    }
}
