/*
 * Acts as the app's start menu: it copies stored settings into the shared profile, plays the intro
 * music when music is on, and either sends the player to Register when no pseudo is stored or
 * greets them by name. On each appearance it posts the three stored difficulty scores, with the
 * profile id and secure value, to a score server. It then reads the XML reply and passes each
 * ranked entry to App.scoreVM by level. Buttons stop the music and open GamePage at difficulty 1,
 * 2 or 3 through IntroLayer.DIFlevel, or open other pages.
 */
using System.Threading.Tasks;
using System.Net.Http;
using System.IO;
using System.Xml;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FormsWithCocosSharp.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();

            // The settings are copied into the static profile here so that the static stopMusic
            // and startMusic read the stored music choice even before the page first appears.
            profile.backgroundPic = Helpers.Settings.backSettings;
            profile.isMusic = Helpers.Settings.isMusicSettings;
            profile.isSound = Helpers.Settings.isSoundSettings;
            profile.pseudo = Helpers.Settings.pseudoSettings;
            profile.id = Helpers.Settings.idSettings;
            profile.secure = Helpers.Settings.secureSettings;
            if (profile.isMusic)
            {
                DependencyService.Get<IAudio>().PlayAudioFile("Content/Music/intro.mp3");
            }
        }

        /// <summary>
        /// Because it is static, it can be called without a MainPage instance, and it stops
        /// playback whatever profile.isMusic holds.
        /// </summary>
        public static void stopMusic()
        {
            DependencyService.Get<IAudio>().StopAudioFile();
        }

        public static void startMusic()
        {
            // Playback restarts only if music is on, using whatever profile value the last
            // constructor or OnAppearing run stored.
            if (profile.isMusic)
            {
                DependencyService.Get<IAudio>().restart("Content/Music/intro.mp3");
            }
        }


        protected override bool OnBackButtonPressed()
        {
            // Pressing back on this page ends the app's whole process rather than just leaving the
            // page.
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
            return base.OnBackButtonPressed();
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Settings are read again on every appearance, so changes made while another page was
            // on top take effect here.
            profile.backgroundPic = Helpers.Settings.backSettings;
            profile.isMusic = Helpers.Settings.isMusicSettings;
            profile.isSound = Helpers.Settings.isSoundSettings;
            profile.pseudo = Helpers.Settings.pseudoSettings;
            profile.id = Helpers.Settings.idSettings;
            profile.secure = Helpers.Settings.secureSettings;
            // The file name is built from the stored background value; for example, a
            // backgroundPic of 2 gives "c2.jpg".
            BackgroundImage = "c" + profile.backgroundPic + ".jpg";
            if (profile.isMusic)
            {
                DependencyService.Get<IAudio>().restart("Content/Music/intro.mp3");
            }
            // A null or empty pseudo means the player has not registered, so Register is pushed on
            // top and the welcome text is left unchanged.
            if (string.IsNullOrEmpty(profile.pseudo))
            {
                Navigation.PushAsync(new Register());
            }
            else
            {
                welcomeTxt.Text = FormsWithCocosSharp.Resx.AppResources.welcomeLabel + profile.pseudo;
            }
            //send current score to server
            try
            {
                // updateScore is not awaited, so the page finishes appearing while the request
                // runs. This catch only sees exceptions thrown before its first await, and
                // updateScore swallows the rest itself.
                updateScore();
            }
            catch (Exception)
            {
            }
        }

        public async Task updateScore()
        {
            try
            {
                using var httpClient = new HttpClient();
                httpClient.BaseAddress = new Uri("http://www.scoreserver.example/axolotl_android/");
                // The fields are joined with colons; for example, scores 10, 20 and 30, id 7 and
                // secure value s give "score:10:20:30:7:s" before XorText is applied.
                string request = "score:" + Helpers.Settings.easySettings.ToString() + ":" + Helpers.Settings.mediumSettings.ToString() + ":" + Helpers.Settings.hardSettings.ToString() + ":" + profile.id + ":" + profile.secure;
                request = utils.XorText(request, 5);
                // The text is sent as form field p, and a new random GUID goes in uid on each
                // call.
                var values = new[]
                {
                        new KeyValuePair<string, string>("p", request),
                        new KeyValuePair<string, string>("uid", Guid.NewGuid().ToString())
                    };
                var content = new FormUrlEncodedContent(values);
                using HttpResponseMessage response = await httpClient.PostAsync("score_update.php", content);
                // A non-success status is ignored, and no entries are added to the score lists.
                if (response.IsSuccessStatusCode)
                {
                    var result = response.Content.ReadAsStringAsync().Result;
                    if (!string.IsNullOrEmpty(result))
                    {
                        try
                        {

                            using (XmlReader reader = XmlReader.Create(new StringReader(result)))
                            {
                                // level carries over from one element to the next, so an element
                                // with a level attribute decides the list for every entry read
                                // after it until another level attribute appears.
                                string level = "";

                                while (reader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element)
                                    {
                                        if (reader.GetAttribute("level") != null)
                                        {
                                            level = reader.GetAttribute("level");
                                        }
                                        string pos = reader.GetAttribute("pos");
                                        string pseudo = reader.GetAttribute("pseudo");
                                        string score = reader.GetAttribute("score");
                                        // Only elements with a pseudo attribute count as entries,
                                        // and a null pos or score is passed on unchanged. Entries
                                        // with an unknown level name, or read before any level is
                                        // set, are dropped.
                                        if (pseudo != null)
                                        {
                                            if (level == "score_easy")
                                            {
                                                App.scoreVM.addEasy(pos, pseudo, score);
                                            }
                                            else if (level == "score_medium")
                                            {
                                                App.scoreVM.addMedium(pos, pseudo, score);
                                            }
                                            else if (level == "score_hard")
                                            {
                                                App.scoreVM.addHard(pos, pseudo, score);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Each difficulty button stops the intro, sets the static IntroLayer.DIFlevel and then
        /// pushes a new GamePage. The value is 1 here, and 2 and 3 in the next two handlers.
        /// </summary>
        void Button_Clicked_1(object sender, EventArgs e)
        {
            DependencyService.Get<IAudio>().StopAudioFile();
            IntroLayer.DIFlevel = 1;
            Navigation.PushAsync(new GamePage());
        }

        void Button_Clicked_2(object sender, EventArgs e)
        {
            DependencyService.Get<IAudio>().StopAudioFile();
            IntroLayer.DIFlevel = 2;
            Navigation.PushAsync(new GamePage());
        }

        void Button_Clicked_3(object sender, EventArgs e)
        {
            DependencyService.Get<IAudio>().StopAudioFile();
            IntroLayer.DIFlevel = 3;
            Navigation.PushAsync(new GamePage());
        }

        void Button_Clicked_4(object sender, EventArgs e)
        {
            Navigation.PushAsync(new param());
        }

        void Button_Clicked_5(object sender, EventArgs e)
        {
            Navigation.PushAsync(new score());
        }

        /// <summary>
        /// Tapping the welcome text opens Register again, even for a player who has already
        /// registered.
        /// </summary>
        void welcomeTxt_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Register());
        }

        void Button_Clicked_6(object sender, EventArgs e)
        {
            Navigation.PushAsync(new how());
        }

    }
}
