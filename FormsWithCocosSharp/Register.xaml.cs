/*
 * Lets the player pick a nickname: typing is capped at 11 characters, and OK accepts only 2 to 11
 * ASCII letters or digits. A profile with no nickname yet is created on the server, and otherwise
 * the existing one is updated with the id and secure token held in the static profile class. Each
 * request is a colon-joined string passed through utils.XorText with 5 and posted as form field p,
 * with a fresh GUID in uid. A non-empty reply other than KO copies the new values into profile and
 * Settings and pops the page.
 */
using FormsWithCocosSharp.Helpers;
using FormsWithCocosSharp.Resx;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FormsWithCocosSharp
{
    /// <summary>
    /// Label form for profile / PRofil
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Register : ContentPage
    {
        /// <summary>
        /// This is the constructor of the page
        /// </summary>
        public Register()
        {
            InitializeComponent();            
            // The image name comes from profile.backgroundPic; with the default "1" it is c1.jpg.
            this.BackgroundImage = "c" + profile.backgroundPic + ".jpg";
            // An empty or null nickname means no profile exists yet, and OkButton_Clicked uses the
            // same test to choose between postProfile and updateProfile.
            if (!String.IsNullOrEmpty(profile.pseudo))
            {
                PseudoTxt.Text = profile.pseudo;
            }           
        }
        /// <summary>
        /// Validates the nickname, then posts or updates the profile.
        /// </summary>
        private async void OkButton_Clicked(object sender, EventArgs e)
        {
            // Disabled at once so repeated taps cannot start a second request while one is
            // pending; each branch below turns it back on.
            okButton.IsEnabled = false;
            if (PseudoTxt.Text != null)
            {
                // One or more ASCII letters or digits only; an empty string fails here and gets
                // the nickLabel4 alert.
                if (Regex.IsMatch(PseudoTxt.Text, "^[a-zA-Z0-9]+$"))
                {                    
                    // Accepts lengths 2 to 11 inclusive: "ab" passes, while "a" gets the
                    // nickLabel2 alert.
                    if (PseudoTxt.Text.Length >= 2 && PseudoTxt.Text.Length < 12)
                    {
                        if (String.IsNullOrEmpty(profile.pseudo))
                        {
                            await postProfile();                          
                        }
                        else
                        {
                            await updateProfile();
                        }
                        // Re-enabled only after the awaited request has finished, whether it saved
                        // the profile or showed an alert.
                        okButton.IsEnabled = true;
                    }
                    else
                    {
                        try
                        {
                            okButton.IsEnabled = true;
                            await DisplayAlert(AppResources.z1Label, AppResources.nickLabel2, "OK");
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                else
                {
                    try
                    {
                        okButton.IsEnabled = true;
                        await DisplayAlert(AppResources.z1Label, AppResources.nickLabel4, "OK");
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            else
            {
                okButton.IsEnabled = true;
            }
            
        }
        /// <summary>
        /// Limits the length of the entry text
        /// </summary>
        private void ps_TextChanged(object sender, TextChangedEventArgs e)
        {
            string text = ((Entry)sender).Text;
            // Removes only the last character: a 12th typed character is dropped, and assigning
            // Text raises this handler again, so longer text keeps shrinking until 11 remain.
            if (text.Length > 11)
            {
                text = text.Remove(text.Length -1);
                ((Entry)sender).Text = text;
            }
        }
        /// <summary>
        /// This is a method / subroutine to update a profile in the database
        /// </summary>
        public async Task updateProfile()
        {
            try
            {
                var httpClient = new HttpClient();
                httpClient.BaseAddress = new Uri("http://www.gameserver.example/axolotl_android/");
                //create a list of parameters

                var request = "update" + ":" + PseudoTxt.Text + ":" + profile.id + ":" + profile.secure;
                // The whole update:nickname:id:secure string is encoded with utils.XorText and key
                // 5 before it is sent as field p.
                request = utils.XorText(request, 5);
                var nameValues = new List<KeyValuePair<string, string>>
            {
                 new KeyValuePair<string, string>("p", request),
                 new KeyValuePair<string, string>("uid", Guid.NewGuid().ToString()),
            };
                //uid prevent caching !important
                // create an encoded content parameters

                var content = new FormUrlEncodedContent(nameValues);//use http POST to send parameters             
                var response = await httpClient.PostAsync("Pseudo_update.php", content);//send parameters to database
                // A non-success status code, or an empty reply, ends the method silently with the
                // profile unchanged; only a thrown exception shows the network alert.
                if (response.IsSuccessStatusCode)
                {
                    var responseContent = response.Content.ReadAsStringAsync().Result;
                    if (!String.IsNullOrEmpty(responseContent))
                    {
                        // KO is the server's refusal and shows the ppris alert; any other
                        // non-empty reply counts as success.
                        if (responseContent != "KO") { 
                            // Writes the nickname to both the in-memory profile and Settings, then
                            // closes the page.
                            Settings.pseudoSettings = profile.pseudo = PseudoTxt.Text;                        
                            await Navigation.PopAsync();                            
                        }
                        else
                        {
                            try
                            {
                                
                                await DisplayAlert(AppResources.z1Label, AppResources.ppris, "OK");
                            }
                            catch (Exception)
                            {

                            }
                            
                        }
                    }
                }

            }
            catch (Exception)
            {
                // Any exception from building or sending the request, or from navigation, ends
                // here as the noNetworkLabel alert.
                await DisplayAlert(AppResources.z1Label, AppResources.noNetworkLabel, "OK");
            }
        }
        /// <summary>
        /// This is a method / subroutine to post a profile into database
        /// </summary>
        public async Task postProfile()
        {
            try
            {
                // The secure token is made on the device and sent with the new nickname, but it is
                // stored only once the server accepts.
                var secureId = Guid.NewGuid().ToString();

                var httpClient = new HttpClient();
                httpClient.BaseAddress = new Uri("http://www.gameserver.example/axolotl_android/");
                //create a list of parameters
                var request = "pseudo" + ":" + PseudoTxt.Text + ":" + secureId + ":";
                // Same encoding as the update request, with an empty last field because no id
                // exists yet.
                request = utils.XorText(request, 5);
                var nameValues = new List<KeyValuePair<string, string>>
            {
                 new KeyValuePair<string, string>("p", request),
                 new KeyValuePair<string, string>("uid", Guid.NewGuid().ToString()),
            };
                //uid prevent caching !important
                // create an encoded content parameters
                var content = new FormUrlEncodedContent(nameValues);//use http POST to send parameters             
                var response = await httpClient.PostAsync("Pseudo_Insert.php", content);//send parameters to database
                if (response.IsSuccessStatusCode)
                {
                    var responseContent = response.Content.ReadAsStringAsync().Result;
                    if (!String.IsNullOrEmpty(responseContent))
                    {
                        if (responseContent != "KO") { 
                            Settings.pseudoSettings = profile.pseudo = PseudoTxt.Text;
                            // The reply body itself becomes the profile id, which updateProfile
                            // later sends together with secure.
                            Settings.idSettings = profile.id = responseContent;
                            Settings.secureSettings = profile.secure = secureId;                        
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            try
                            {
                                
                                await DisplayAlert(AppResources.z1Label, AppResources.ppris, "OK");
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
                await DisplayAlert(AppResources.z1Label, AppResources.noNetworkLabel, "OK");
            }

        }
    }
}
