/*
 * Contract for HTTP calls by request path: GET and POST return a typed response, and PUT returns
 * nothing.
 */
using System.Threading.Tasks;

namespace Pellelor.XamarinTools.Core.Services
{
    public interface IRest
    {
        Task<TResponse> GetAsync<TResponse>(string requestUri);
        Task PutAsync(string requestUri, object request);
        Task<TResponse> PostAsync<TResponse>(string requestUri, object request);

    }
}
