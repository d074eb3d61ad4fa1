/*
 * A label that acts as a link: a tap raises LinkClicked and then runs Command with a null
 * parameter. The constructor applies the application's "Link" resource when that resource is a
 * Style.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls
{
    public class ActionLink : Label
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(ActionLink), null);
        private bool isUpper;

        public event EventHandler LinkClicked;

        public ActionLink()
        {
            var tempTgr = new TapGestureRecognizer();
            tempTgr.Tapped += tgr_Tapped;
            this.GestureRecognizers.Add(tempTgr);

            // The as-cast gives null when the resource is not a Style, and the default style is
            // then kept.
            Style style = Application.Current.Resources["Link"] as Xamarin.Forms.Style;

            if (style != null)
            {
                this.Style = style;
            }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        void tgr_Tapped(object sender, EventArgs e)
        {
            LinkClicked?.Invoke(this, e);

            Command?.Execute(null);
        }

        public bool IsUpperCase
        {
            get
            {
                return isUpper;
            }
            set
            {
                isUpper = value;
                // Turning this on upper-cases the current text once. Turning it off does not
                // restore the old casing, and text set later is not upper-cased.
                Text = isUpper ? Text?.ToUpper() : Text;
            }
        }
    }
}
