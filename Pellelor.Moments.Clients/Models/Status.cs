/*
 * Outcomes that ServerProxy reports for gallery checks and photo uploads.
 */
namespace Pellelor.Moments.Clients.Models
{
    public enum Status
    {
        Ok,
        NotOk,
        ConnectionError,
        VersionError
    }
}
