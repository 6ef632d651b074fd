/*
 * Wraps the gallery server REST calls and turns the result of each request into a Status, logging
 * to the crash reporter along the way. Both public methods strip dots from the gallery name,
 * URL-encode it into the path and send the request through the shared IRest client. They then
 * check the response's ApiVersion against the 1.1 this client supports. A null response, a
 * rejected request, a transport failure and an unsupported server version each map to their own
 * Status.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Pellelor.Moments.Clients.Models;
using Pellelor.Moments.Server.Contracts.Messages.GalleryService;
using Pellelor.XamarinTools.Core.Exceptions;
using Pellelor.XamarinTools.Core.Services;

namespace Pellelor.Moments.Clients.Services
{
	public class ServerProxy : IServerProxy
	{
		private readonly ICrittercism _crittercism;
		/// <summary>
		/// Static, so every ServerProxy shares one client and each construction replaces it.
		/// </summary>
		private static IRest _service;

		public ServerProxy(IRest service, ICrittercism crittercism)
		{
			_service = service;
			_crittercism = crittercism;
		}

		public async Task<Status> VerifyGallery(string gallery)
		{
			_crittercism.LeaveBreadcrumb("[ServiceProxy] VerifyGallery. Invoking GET on Galleries/{gallery}/1");

			// Runs before the try, so a null gallery throws here instead of becoming a Status;
			// "my.gallery" becomes "mygallery".
			gallery = gallery.Replace(".", "");

			try
			{
				// The trailing "/1" follows the gallery path, giving e.g. /api/Galleries/abc/1.
				var response = await _service.GetAsync<GetResponse>(string.Format("/api/Galleries/{0}/1", UrlEncode(gallery)));

				// A null response counts as NotOk, while any exception from the request itself
				// becomes ConnectionError below.
				if (response != null)
				{
					_crittercism.LeaveBreadcrumb("[ServiceProxy] VerifyGallery. Response from server is not empty.");

					try
					{
						if (!IsValidApiVersion(response.ApiVersion))
						{
							return Status.VersionError;
						}
					}
					catch (Exception e)
					{
						// A null ApiVersion throws inside IsValidApiVersion and lands here, so it
						// is treated as a version mismatch.
						_crittercism.LeaveBreadcrumb("[ServiceProxy] VerifyGallery. Failed to verify the ApiVersion.");
						_crittercism.LogHandledException(e);
						return Status.VersionError;
					}

					return Status.Ok;
				}

				return Status.NotOk;
			}
			catch (Exception e)
			{
				_crittercism.LogHandledException(e);
				return Status.ConnectionError;
			}
		}

		public async Task<Status> UploadPhoto(string gallery, byte[] photo, string description = null)
		{
			_crittercism.LeaveBreadcrumb(string.Format("[ServiceProxy] UploadPhoto. Invoking POST on Galleries/{0}", gallery));

			gallery = gallery.Replace(".", "");

			try
			{
				var response =
					await _service.PostAsync<PostResponse>(string.Format("/api/Galleries/{0}", UrlEncode(gallery)),
						new PostRequest {Photo = photo, Description = description});
				if (response != null)
				{
					_crittercism.LeaveBreadcrumb("[ServiceProxy] UploadPhoto. Response from server is not empty.");

					try
					{
						if (!IsValidApiVersion(response.ApiVersion))
						{
							return Status.VersionError;
						}
					}
					catch (Exception e)
					{
						_crittercism.LeaveBreadcrumb("[ServiceProxy] UploadPhoto. Failed to verify the ApiVersion.");
						_crittercism.LogHandledException(e);
						return Status.VersionError;
					}

					_crittercism.LeaveBreadcrumb("[ServiceProxy] UploadPhoto. Photo was uploaded.");
					return Status.Ok;
				}
			}
			catch (Exception e)
			{
				// The type must match exactly, so subclasses of HttpResponseMessageException skip
				// this branch and become ConnectionError.
				if (e.GetType() == typeof(HttpResponseMessageException))
				{
					_crittercism.LeaveBreadcrumb("[ServiceProxy] UploadPhoto. HttpResponseMessageException recieved.");
					_crittercism.LogHandledException(e);

					// Only 400 Bad Request maps to NotOk; any other HTTP status falls through to
					// ConnectionError.
					if (((HttpResponseMessageException) e).HttpResponseMessage.StatusCode ==
					    HttpStatusCode.BadRequest)
					{
						return Status.NotOk;
					}
				}

				_crittercism.LeaveBreadcrumb("[ServiceProxy] UploadPhoto. Connection error.");
				_crittercism.LogHandledException(e);

				return Status.ConnectionError;
			}
			// Reached only when the POST returned a null response.
			_crittercism.LeaveBreadcrumb("[ServiceProxy] UploadPhoto. Not OK.");
			return Status.NotOk;
		}

		/// <summary>
		/// Accepts a major version below 1, or major 1 with minor up to 1: 0.9 and 1.1.5 pass,
		/// while 1.2 and 2.0 fail.
		/// </summary>
		private bool IsValidApiVersion(Version apiVersion)
		{
			if (apiVersion.Major > 1)
			{
				_crittercism.LeaveBreadcrumb(string.Format("[ServiceProxy] IsValidApiVersion. Invalid major API version - Client: 1.1.0 - Server API: {0}", apiVersion));
				return false;
			}

			if (apiVersion.Major == 1 && apiVersion.Minor > 1)
			{
				_crittercism.LeaveBreadcrumb(string.Format("[ServiceProxy] IsValidApiVersion. Invalid minor API version - Client: 1.1.0 - Server API: {0}", apiVersion));
				return false;
			}

			return true;
		}

		/// <summary>
		/// WebUtility.UrlEncode leaves dots as they are, so they are replaced with %2E; spaces
		/// become "+", so "a b.c" gives "a+b%2Ec".
		/// </summary>
		private string UrlEncode(string value)
		{
			return WebUtility.UrlEncode(value).Replace(".", "%2E");
		}
	}
}
