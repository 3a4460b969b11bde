/*
 * Settings page where the user picks one of ten background images and switches music and sound on
 * or off. Each choice is written to both the static `profile` fields and `Settings`, so code that
 * reads `profile` sees it at once. The background file name is "c", then the chosen number, then
 * ".jpg", so choice "3" gives "c3.jpg". `OnAppearing` re-reads `profile` so the switches and
 * background match any change made while the page was hidden.
 */
using FormsWithCocosSharp.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FormsWithCocosSharp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class param : ContentPage
    
    
    
    {
        public param()
        {
            InitializeComponent();
            this.BackgroundImage = "c" + profile.backgroundPic + ".jpg";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // If the stored value differs from the switch's current state, setting `IsToggled`
            // here raises `Toggled`, which runs `Switch_Toggled` and starts or stops the music as
            // a side effect.
            mSwitch.IsToggled = profile.isMusic;
            nSwitch.IsToggled = profile.isSound;
            this.BackgroundImage = "c" + profile.backgroundPic + ".jpg";
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // The chained assignment sets `profile.backgroundPic` first, then gives
            // `Settings.backSettings` the same value. Each handler's suffix is one less than the
            // number it stores, so `Button_Clicked_9` selects "10".
            Settings.backSettings = profile.backgroundPic = "1";
        this.BackgroundImage = "c" + profile.backgroundPic + ".jpg";
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            Settings.backSettings = profile.backgroundPic = "2";
            this.BackgroundImage = "c" + profile.backgroundPic + ".jpg";
        }

        private void Button_Clicked_2(object sender, EventArgs e)
        {
            Settings.backSettings = profile.backgroundPic = "3";
            this.BackgroundImage = "c" + profile.backgroundPic + ".jpg";
        }

        private void Button_Clicked_3(object sender, EventArgs e)
        {
            Settings.backSettings = profile.backgroundPic = "4";
            this.BackgroundImage = "c" + profile.backgroundPic + ".jpg";
        }

        private void Button_Clicked_4(object sender, EventArgs e)
        {
            Settings.backSettings = profile.backgroundPic = "5";
            this.BackgroundImage = "c" + profile.backgroundPic + ".jpg";
        }

        private void Button_Clicked_5(object sender, EventArgs e)
        {
            Settings.backSettings = profile.backgroundPic = "6";
            this.BackgroundImage = "c" + profile.backgroundPic + ".jpg";
        }

        private void Button_Clicked_6(object sender, EventArgs e)
        {
            Settings.backSettings = profile.backgroundPic = "7";
            this.BackgroundImage = "c" + profile.backgroundPic + ".jpg";
        }

        private void Button_Clicked_7(object sender, EventArgs e)
        {
            Settings.backSettings = profile.backgroundPic = "8";
            this.BackgroundImage = "c" + profile.backgroundPic + ".jpg";
        }

        private void Button_Clicked_8(object sender, EventArgs e)
        {
            Settings.backSettings = profile.backgroundPic = "9";
            this.BackgroundImage = "c" + profile.backgroundPic + ".jpg";
        }

        private void Button_Clicked_9(object sender, EventArgs e)
        {
            Settings.backSettings = profile.backgroundPic = "10";
            this.BackgroundImage = "c" + profile.backgroundPic + ".jpg";
        }

        private void Switch_Toggled(object sender, ToggledEventArgs e)
        {
            // Music on restarts the intro track through the platform `IAudio` service from
            // `DependencyService`, and music off stops playback, so the flags and what is heard
            // change together.
            if (e.Value == false)
            {
                Settings.isMusicSettings
                    = profile.isMusic = false;
                DependencyService.Get<IAudio>().StopAudioFile();
            }
            else
            {
                Settings.isMusicSettings
                    = profile.isMusic = true;
                DependencyService.Get<IAudio>()
                .restart(
                "Content/Music/intro.mp3");
            }
        }

        private void Switch_Toggled_1(object sender, ToggledEventArgs e)
        {
            // Only the flags change here and no audio call is made, so this switch affects only
            // code that reads `profile.isSound`.
            if (e.Value == false)
            {
                Settings.isSoundSettings
                    = profile.isSound = false;
            }
            else
            {
                Settings.isSoundSettings =
                    profile.isSound = true;
            }
        }
    }
}
