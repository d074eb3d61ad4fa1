using KiltaMobiili.BLL;
using KiltaMobiili.CustomControls;
using KiltaMobiili.Language;
using System;
using Xamarin.Forms;
namespace KiltaMobiili.Views
{
	/// <summary>
	/// Custom Cell view. Used for listview cells, as in the benefits view
	/// </summary>
	public class PalveluntarjoajaCustomCell : ViewCell
	{
		/// <summary>
		/// Label fields
		/// </summary>
		private Label lblTitle, lblDescription;

		/// <summary>
		/// Image for the cell
		/// </summary>
		public Image image;

		/// <summary>
		/// Action Link for the cell
		/// </summary>
		private ActionLink lLinkki;

		/// <summary>
		/// Constructer for the custom cell, has to be set as its own class as to be able to handle interactions on cell level
		/// </summary>
		public PalveluntarjoajaCustomCell()
		{
			luoKontrollit();

			var view = new StackLayout { Style = Styles.CardPaddingStyle };
			view.Children.Add(CreateOuterLayout());
			View = view;
		}

		/// <summary>
		/// Sets up the outer layout, which includes the main content, and the tools layout
		/// </summary>
		/// <returns>The outer layout</returns>
		private StackLayout CreateOuterLayout()
		{
			var stackLayout = new StackLayout
			{
				Style = Styles.CardOuterStyle,
				Spacing = 1
			};
			stackLayout.Children.Add(CreateMainContent());
			stackLayout.Children.Add(CreateToolsLayout());
			return stackLayout;
		}

		/// <summary>
		/// Sets up the main layout for the cell
		/// </summary>
		/// <returns>The main cell layout.</returns>
		private StackLayout CreateMainContent()
		{
			var stackLayout = new StackLayout { Style = Styles.CardMainStyle };
			stackLayout.Children.Add(new StackLayout
			{
				Children =
				{
					CreateItem(image, lblTitle, lblDescription)
				}
			}); ;
			return stackLayout;
		}

		/// <summary>
		/// Sets up the tools layout for the cell
		/// </summary>
		/// <returns>The tools layout.</returns>
		private StackLayout CreateToolsLayout()
		{
			var toolsTapGestureRecognizer = new TapGestureRecognizer();
			toolsTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "NaytaEdutCommand");

			var stackLayout = new StackLayout
			{
				BackgroundColor = Color.White,
				Padding = new Thickness(5, 10, 5, 10),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children =
				{
					new StackLayout
					{
						Orientation = StackOrientation.Horizontal,
						HorizontalOptions = LayoutOptions.CenterAndExpand,
						Spacing = 20,
						Children =
						{
							lLinkki
						}
					}
				}
			};

			stackLayout.GestureRecognizers.Add(toolsTapGestureRecognizer);
			return stackLayout;
		}

		/// <summary>
		/// Creates an item for the cell, which has the image, title and description
		/// </summary>
		/// <returns>The item.</returns>
		/// <param name="img">Image source</param>
		/// <param name="title">The cell title.</param>
		private View CreateItem(Image img, Label title, Label lblDescription)
		{
			var grid = new Grid()
			{
				Padding = new Thickness(10, 10, 10, 20)
			};
			grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
			grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
			grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
			grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
			grid.Children.Add(img, 0, 0);
			grid.Children.Add(title, 0, 1);
			grid.Children.Add(lblDescription, 0, 2);
			return grid;
		}

		/// <summary>
		/// Setup method for the cell controls
		/// </summary>
		public void luoKontrollit()
		{
			lblDescription = new Label
			{
			};
			lblDescription.SetBinding(Label.TextProperty, "Kuvaus");
			lblTitle = new Label
			{      
			};
			lblTitle.SetBinding(Label.TextProperty, "OrganisaationNimi");
			lblTitle.Style = Styles.BigListHeaderStyle;
			lblTitle.HorizontalTextAlignment = TextAlignment.Start;
			image = new Image
			{
				Aspect = Aspect.AspectFit
			};
			image.SetBinding(Image.SourceProperty, "ImageSource");
			image.SetBinding(Image.IsVisibleProperty, "ShowImage");
			lLinkki = new ActionLink { Text = LanguageManager.Labels.TutustuEtuihin.ToUpper() };
			lLinkki.SetBinding(ActionLink.CommandProperty, "NaytaEdutCommand");
		}

		/// <summary>
		/// Invoked when the binding context of the cell is changed, so also the binding contact of all controls
		/// inside the cell will be changed too
		/// View is invoking the OnBindingContextChanged, when the BindingContext is actually changed.
		/// </summary>
		protected override void OnBindingContextChanged()
		{
			View.BindingContext = BindingContext;
			base.OnBindingContextChanged();
		}

		/// <summary>
		/// Getter method for the image, so the image can be accessed from elsewhere in the view
		/// </summary>
		/// <returns>The image</returns>
		public Image getImage()
		{
			return image;
		}
	}
}
