/*
 * Shows a horizontal row with a title label and a content label, and raises ActionPerformed when
 * the content label is tapped. Its three bindable properties pass new values on to the labels
 * through the public properties. The labels' Text and TextColor hold the state, and the getters
 * read it back from there.
 */
using System;
using Xamarin.Forms;

namespace KiltaMobiili.CustomControls
{
    /// <summary>
    /// Any use of this type gives a compiler warning carrying the attribute's message.
    /// </summary>
    [Obsolete("Ei käytössä.")]
    public class ActionField : StackLayout
    {
        private Label lblTitle;
        private Label lblContent;
        public event EventHandler ActionPerformed;

        public ActionField()
        {
            this.Orientation = StackOrientation.Horizontal;
            // Both labels must exist before they are added as children. Only the content label
            // gets the tap recognizer, so tapping the title raises nothing.
            LuoAliKontrollit();
            this.Children.Add(lblTitle);
            this.Children.Add(lblContent);
        }

        private void LuoAliKontrollit()
        {
            lblTitle = new Label();
            lblContent = new Label();
            var tempTgr = new TapGestureRecognizer();
            tempTgr.Tapped += tgr_Tapped;
            lblContent.GestureRecognizers.Add(tempTgr);
        }

        void tgr_Tapped(object sender, EventArgs e)
        {
            if (ActionPerformed != null)
            {
                // The tap's own event arguments are passed on, with this control as the sender.
                ActionPerformed(this, e);
            }
        }
    
        /// <summary>
        /// A bound value reaches the label through this callback. Setting Content directly changes
        /// only the label text, not the bindable value.
        /// </summary>
        public static readonly BindableProperty ContentProperty = BindableProperty.Create<ActionField, string>(p => p.Content, String.Empty,
            propertyChanged: (b, vanha, uusi) => ((ActionField)b).Content = uusi);

        /// <summary>
        /// Sisältö.
        /// </summary>
        public string Content
        {
            get { return lblContent.Text; }
            set { lblContent.Text = value; }
        }

        public static readonly BindableProperty ContentColorProperty = BindableProperty.Create<ActionField, Color>(p => p.ContentColor, Color.Blue,
            propertyChanged: (b, vanha, uusi) => ((ActionField)b).ContentColor = uusi);

        /// <summary>
        /// Linkin tekstin väri.
        /// </summary>
        public Color ContentColor
        {
            get
            {
                return lblContent.TextColor;
            }
            set
            {
                lblContent.TextColor = value;
            }
        }

        public static readonly BindableProperty TitleProperty = BindableProperty.Create<ActionField, string>(p => p.Title, String.Empty,
            propertyChanged: (b, vanha, uusi) => ((ActionField)b).Title = uusi);

        /// <summary>
        /// Otsikon teksti.
        /// </summary>
        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }
    }
}
