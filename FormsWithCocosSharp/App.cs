/*
 * Opens MainPage inside a navigation page, shares one static scoreViewModel, and stops MainPage's
 * music on sleep and restarts it on resume.
 */
using Xamarin.Forms;

namespace FormsWithCocosSharp
{
    public class App : Application
    {
        public static scoreViewModel scoreVM = new scoreViewModel();

        public App()
        {
            MainPage = new NavigationPage(new Pages.MainPage());
        }

        protected override void OnSleep()
        {
            Pages.MainPage.stopMusic();
        }

        protected override void OnResume()
        {
            Pages.MainPage.startMusic();
        }
    }
}
