/*
 * Platform hook for culture; LanguageExtension reads GetCurrentCultureInfo for translations.
 */
using System.Globalization;

namespace Pellelor.Moments.Clients.Services
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
        void SetLocale();
    }
}
