/*
 * Sets the page's background image from profile.backgroundPic on construction and again each time
 * the page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FormsWithCocosSharp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class how : ContentPage
    {
        public how()
        {
            InitializeComponent();

            // A value of 3 gives "c3.jpg".
            BackgroundImage = "c" + profile.backgroundPic + ".jpg";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Read again so a change made while the page was hidden takes effect.
            BackgroundImage = "c" + profile.backgroundPic + ".jpg";
        }
    }
}
