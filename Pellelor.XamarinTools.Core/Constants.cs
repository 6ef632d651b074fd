/*
 * Holds two page opacity values: 0.4 for loading and 1 for normal.
 */
namespace Pellelor.XamarinTools.Core
{
    internal class Constants
    {
        internal const double PageOpacityLoading = 0.4;
        internal const double PageOpacityNormal = 1;
    }
}
