/*
 * Wraps the HttpResponseMessage of a failed request and exposes it read-only. The base exception
 * is built without a message of its own.
 */
using System;
using System.Net.Http;

namespace Pellelor.XamarinTools.Core.Exceptions
{
    public class HttpResponseMessageException : Exception
    {
        HttpResponseMessage response;

        public HttpResponseMessageException(HttpResponseMessage response)
            : base()
        {
            this.response = response;
        }

        public HttpResponseMessage HttpResponseMessage
        {
            get { return response; }
        }
    }
}
