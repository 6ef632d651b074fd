/*
 * A TextCell subclass with only a parameterless constructor that calls the base.
 */
using Xamarin.Forms;

namespace Pellelor.XamarinTools.Core.Views
{
    public class TextCellExtended : TextCell
    {
        public TextCellExtended() : base()
        {
        }
    }
}
