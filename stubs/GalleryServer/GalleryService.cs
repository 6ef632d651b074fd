// Stand-in for the gallery server's gallery service: a gallery is a folder, named by its code,
// under the data folder; each uploaded photo is stored there as <id>.jpg with its description in
// <id>.txt.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Pellelor.Moments.Server.Contracts;
using Pellelor.Moments.Server.Contracts.Data;
using Pellelor.Moments.Server.Contracts.Messages.GalleryService;

namespace GalleryServer
{
    public class GalleryService : IGalleryService
    {
        readonly string _data;
        readonly Version _apiVersion;

        public GalleryService(string data, Version apiVersion)
        {
            _data = data;
            _apiVersion = apiVersion;
        }

        /// <summary>
        /// The gallery with this code, its stored photos and the API version; null for an unknown code.
        /// </summary>
        public GetResponse Get(string code)
        {
            var folder = Folder(code);
            if (folder == null) return null;
            return new GetResponse
            {
                Title = Path.GetFileName(folder),
                Photos = Directory.GetFiles(folder, "*.jpg").OrderBy(File.GetLastWriteTimeUtc).Select(file => new Photo
                {
                    Identifier = Guid.Parse(Path.GetFileNameWithoutExtension(file)),
                    Description = File.ReadAllText(Path.ChangeExtension(file, ".txt")),
                    CreatedTimestamp = new DateTimeOffset(File.GetLastWriteTimeUtc(file)).ToUnixTimeMilliseconds()
                }).ToArray(),
                ApiVersion = _apiVersion
            };
        }

        /// <summary>
        /// Stores the photo and its description; null for an unknown gallery or a request without a photo.
        /// </summary>
        public Task<PostResponse> Post(string code, PostRequest request)
        {
            var folder = Folder(code);
            if (folder == null || request?.Photo == null) return Task.FromResult<PostResponse>(null);
            var name = Path.Combine(folder, Guid.NewGuid().ToString());
            File.WriteAllBytes(name + ".jpg", request.Photo);
            File.WriteAllText(name + ".txt", request.Description ?? "");
            return Task.FromResult(new PostResponse { ApiVersion = _apiVersion });
        }

        /// <summary>
        /// Codes are matched to folder names in any case.
        /// </summary>
        string Folder(string code)
        {
            if (!Directory.Exists(_data)) return null;
            return Directory.GetDirectories(_data)
                .FirstOrDefault(folder => string.Equals(Path.GetFileName(folder), code, StringComparison.OrdinalIgnoreCase));
        }
    }
}
