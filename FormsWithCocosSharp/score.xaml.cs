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

            BackgroundImage = "c"+profile.backgroundPic+".jpg";
            l1.Text = AppResources.myScoreLabel + " " + Helpers.Settings.easySettings.ToString();
            l2.Text = AppResources.myScoreLabel + " " + Helpers.Settings.mediumSettings.ToString();
            l3.Text = AppResources.myScoreLabel + " " + Helpers.Settings.hardSettings.ToString();
            App.scoreVM.cleanData();
            this.updateScore();

        }


        public async Task updateScore()
        {
            try
            {
                using HttpClient client = new HttpClient();
                client.BaseAddress = new Uri("http://www.scoreserver.example/game_android/");

                var phpCode = "score:" + Helpers.Settings.easySettings.ToString() + ":" + Helpers.Settings.mediumSettings.ToString() + ":" + Helpers.Settings.hardSettings.ToString() + ":" + profile.id + ":" + profile.secure;
                phpCode = utils.XorText(phpCode, 5);
                var content = new FormUrlEncodedContent(new[]
      {
          new KeyValuePair<string, string>("p", phpCode),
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
                                var l_name = "";
                                while (reader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element) // The node is an element.
                                    {

                                        if (reader.GetAttribute("level") != null)
                                        {
                                            l_name = reader.GetAttribute("level");
                                        }
                                        string pos = reader.GetAttribute("pos");
                                        string l_psd = reader.GetAttribute("pseudo");
                                        string l_value = reader.GetAttribute("score");
                                        if (l_psd != null)
                                        {
                                            if (l_name == "score_easy")
                                            {
                                                App.scoreVM.addEasy(pos, l_psd, l_value);
                                            }
                                            else if (l_name == "score_medium")
                                            {
                                                App.scoreVM.addMedium(pos, l_psd, l_value);
                                            }
                                            else if (l_name == "score_hard")
                                            {
                                                App.scoreVM.addHard(pos, l_psd, l_value);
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
