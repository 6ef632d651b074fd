using Pellelor.Moments.Server.Contracts.Messages.GalleryService;
using System.Threading.Tasks;
 
namespace Pellelor.Moments.Server.Contracts
{
	/// <summary>
	/// Supports operations on the API's Gallery Service.
	/// </summary>
	public interface IGalleryService
	{
		/// <summary>
		/// The code string picks the gallery, not a subscription Guid.
		/// </summary>
		Task<PostResponse> Post(string code, PostRequest request);
	}
}
