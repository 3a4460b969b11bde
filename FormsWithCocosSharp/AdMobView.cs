using Xamarin.Forms;

namespace FormsWithCocosSharp
{
    /// <summary>
    /// The place of the banner ad on each page. The ad service is not part of this build, so the view
    /// stays empty.
    /// </summary>
    public class AdMobView : View
    {
    }
}
