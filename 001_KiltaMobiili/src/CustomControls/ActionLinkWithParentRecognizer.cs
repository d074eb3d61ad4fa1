using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls
{
    public class ActionLinkWithParentRecognizer : Label
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(ActionLink), null);
        private bool isUpper;
        private StackLayout parentLayout;

        public event EventHandler LinkClicked;
        private TapGestureRecognizer Tgr { get; set; }
        public ActionLinkWithParentRecognizer()
        {
            // Kept in a property so that the same recognizer can also be attached to a StackLayout
            // parent.
            Tgr = new TapGestureRecognizer();
            Tgr.Tapped += tgr_Tapped;
            this.GestureRecognizers.Add(Tgr);

            Style style = Application.Current.Resources["Link"] as Xamarin.Forms.Style;

            if (style != null)
            {
                this.Style = style;
            }
        }

        /// <summary>
        /// The parent is read before the base call. Only a StackLayout parent receives the shared
        /// recognizer, so a tap anywhere in that layout runs tgr_Tapped. Other parents make only
        /// the label tappable. The previous StackLayout parent loses the recognizer.
        /// </summary>
        protected override void OnParentSet()
        {
            var parent = this.Parent;
            base.OnParentSet();
            parentLayout?.GestureRecognizers.Remove(Tgr);
            parentLayout = parent as StackLayout;
            if(parent is StackLayout)
            {
                (parent as StackLayout).GestureRecognizers.Add(Tgr);
            }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        void tgr_Tapped(object sender, EventArgs e)
        {
            // Subscribers always get the label as sender, even when the tap landed on the parent
            // layout.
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
                Text = isUpper ? Text?.ToUpper() : Text;
            }
        }
    }
}
