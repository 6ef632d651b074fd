/*
 * Contract for reading the current culture and applying the locale.
 */
using System.Globalization;

namespace Pellelor.XamarinTools.Core.Services
{
    public interface ICulture
    {
        CultureInfo GetCurrentCultureInfo();
        void SetLocale();
    }
}
