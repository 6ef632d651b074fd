/*
 * Gallery server calls whose outcome is reported as a Status; ServerProxy implements them over
 * IRest.
 */
using System.Threading.Tasks;
using Pellelor.Moments.Clients.Models;

namespace Pellelor.Moments.Clients.Services
{
    public interface IServerProxy
    {
        Task<Status> VerifyGallery(string gallery);

        Task<Status> UploadPhoto(string gallery, byte[] photo, string description = null);
    }
}
