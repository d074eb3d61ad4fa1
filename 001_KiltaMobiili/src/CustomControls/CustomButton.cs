/*
 * Button subclass with no added members, so it acts as a plain Button.
 */
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls
{
    public class CustomButton : Button
    {
        public CustomButton()
        {
        }
    }
}
