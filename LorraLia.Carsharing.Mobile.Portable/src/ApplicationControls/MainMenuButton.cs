/*
 * Builds a menu entry in code as a horizontal row: a 30 by 30 image, 15 units of space, then a
 * white label. Each bindable property copies its new value into the inner image or label from its
 * propertyChanged callback, so a value set in code or through a binding shows at once.
 */
using Xamarin.Forms;

namespace LorraLia.Carsharing.Mobile.Portable.ApplicationControls
{
    /// <summary>
    /// A menu entry: an icon and a label beside it.
    /// </summary>
    public class MainMenuButton : ContentView
    {
        public static readonly BindableProperty IconProperty =
            BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(MainMenuButton), null,
                propertyChanged: (b, o, n) => ((MainMenuButton)b)._icon.Source = (ImageSource)n);

        public static readonly BindableProperty LabelProperty =
            BindableProperty.Create(nameof(Label), typeof(string), typeof(MainMenuButton), null,
                propertyChanged: (b, o, n) => ((MainMenuButton)b)._label.Text = (string)n);

        /// <summary>
        /// The default of 14 has to match the label's starting FontSize below, because
        /// propertyChanged does not run for a default value; if the two differed, TextSize would
        /// report a size the label never shows.
        /// </summary>
        public static readonly BindableProperty TextSizeProperty =
            BindableProperty.Create(nameof(TextSize), typeof(double), typeof(MainMenuButton), 14.0,
                propertyChanged: (b, o, n) => ((MainMenuButton)b)._label.FontSize = (double)n);

        private readonly Image _icon = new Image { WidthRequest = 30, HeightRequest = 30 };
        private readonly Label _label = new Label { TextColor = Color.White, FontSize = 14, VerticalOptions = LayoutOptions.Center };

        public MainMenuButton()
        {
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 15, Children = { _icon, _label } };
        }

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public double TextSize
        {
            get { return (double)GetValue(TextSizeProperty); }
            set { SetValue(TextSizeProperty, value); }
        }
    }
}
