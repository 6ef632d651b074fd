/*
 * Contract for a diagnostics reporter that records a user name, key-value metadata, breadcrumbs,
 * handled exceptions and an opt-out status.
 */
using System;

namespace Pellelor.XamarinTools.Core.Services
{
    public interface ICrittercism
    {
        void SetUsername (string username);
        void SetMetadata (string key, string value);
        void LeaveBreadcrumb (string breadcrumb);
        void LogHandledException (Exception e);
        bool GetOptOutStatus ();
        void GetOptOutStatus (bool status);
    }
}
