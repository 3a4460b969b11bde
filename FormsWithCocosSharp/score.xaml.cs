/*
 * Shows the player's three stored scores and fills the shared score view model with ranking rows
 * fetched from a remote server. The constructor sets the background and labels, empties
 * App.scoreVM, then starts updateScore. updateScore posts the three local scores with the profile
 * id and secure value and reads back an XML list. Each element naming a pseudo goes to the easy,
 * medium or hard list according to the most recent level attribute. Any network or parse failure
 * is caught, leaving the view model empty or partly filled.
 */
using FormsWithCocosSharp.Resx;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FormsWithCocosSharp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class score : ContentPage
    {

        public score()
        {
            InitializeComponent();

            // Builds the file name from profile.backgroundPic, so a value of 3 gives "c3.jpg".
            BackgroundImage = "c"+profile.backgroundPic+".jpg";
            l1.Text = AppResources.myScoreLabel + " " + Helpers.Settings.easySettings.ToString();
            l2.Text = AppResources.myScoreLabel + " " + Helpers.Settings.mediumSettings.ToString();
            l3.Text = AppResources.myScoreLabel + " " + Helpers.Settings.hardSettings.ToString();
            // Clears the lists first because updateScore only appends, so rows from an earlier
            // visit would otherwise be listed twice.
            App.scoreVM.cleanData();
            // The returned task is not awaited, so the constructor returns before the server
            // answers.
            this.updateScore();

        }


        public async Task updateScore()
        {
            try
            {
                using HttpClient client = new HttpClient();
                client.BaseAddress = new Uri("http://www.scoreserver.example/game_android/");

                // Joins the fields with colons in the fixed order easy, medium, hard, id, secure;
                // scores of 10, 20 and 30 give "score:10:20:30:" followed by id and secure.
                var request = "score:" + Helpers.Settings.easySettings.ToString() + ":" + Helpers.Settings.mediumSettings.ToString() + ":" + Helpers.Settings.hardSettings.ToString() + ":" + profile.id + ":" + profile.secure;
                // The text is passed through utils.XorText with 5 before being sent as the p form
                // field.
                request = utils.XorText(request, 5);
                // The uid field gets a new random GUID on every call.
                var content = new FormUrlEncodedContent(new[]
      {
          new KeyValuePair<string, string>("p", request),
          new KeyValuePair<string, string>("uid", Guid.NewGuid().ToString())
     });

                using var result = await client.PostAsync("score_update.php", content);
                if (result.IsSuccessStatusCode)
                {
                    var resultContent = result.Content.ReadAsStringAsync().Result;
                    if (!String.IsNullOrEmpty(resultContent))
                    {
                        try
                        {
                            using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(resultContent)))
                            {
                                var level = "";
                                while (reader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element) // The node is an element.
                                    {

                                        // The level persists across elements: level="score_medium"
                                        // selects the medium list for this element and every later
                                        // one until another level attribute appears.
                                        if (reader.GetAttribute("level") != null)
                                        {
                                            level = reader.GetAttribute("level");
                                        }
                                        string pos = reader.GetAttribute("pos");
                                        string pseudo = reader.GetAttribute("pseudo");
                                        string score = reader.GetAttribute("score");
                                        // Elements without a pseudo attribute add no row; pos and
                                        // score are passed on even when null.
                                        if (pseudo != null)
                                        {
                                            // Any other level value adds nothing.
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


    }
}
