/*
 * Serializable holder for a URL string and a request method string, kept by name in a command
 * item's Urls map; the empty constructor leaves both null.
 */
using System;

namespace WelteTix.ConfigInterup
{
    [Serializable]
    public class ItemUrl
    {
        private string _url;
        private string _method;


        public ItemUrl()
        { }

        public ItemUrl(string url, string method)
        {
            _url = url;
            _method = method;
        }

        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }

        }

         public string Method
        {
            get
            {
                return _method;
            }
            set
            {
                _method = value;
            }

        }
    }
}
