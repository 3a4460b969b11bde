/*
 * Builds a full-screen black page with no navigation bar, whose single-row grid holds a CocosSharp
 * view. When the native view exists, the view-created callback sets a 480 by 800 design resolution
 * and starts a GameScene on that view.
 */
using System;

using Xamarin.Forms;
using CocosSharp;
using CocosSharp.Forms;

namespace FormsWithCocosSharp
{
    public class GamePage : ContentPage
    {
        GameScene gameScene;
        AdMobView adMobView = new AdMobView();
        public GamePage()
        {
            // Hides the navigation bar so the grid starts at the very top of the page.
            NavigationPage.SetHasNavigationBar(this, false);

            var grid = new Grid { RowSpacing = 0 };
            Content = grid;
            BackgroundColor = Color.Black;

           
            // A single star-sized row takes the whole height, so the game view fills the page.
            grid.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = new GridLength (1, GridUnitType.Star) },
            };

          

            CreateTopHalf(grid);

        }

        void CreateTopHalf(Grid grid)
        {
            var gameView = new CocosSharpView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ViewCreated = HandleViewCreated
            };

            gameView.SetValue(Grid.RowSpanProperty, 2);

            grid.Children.Add(gameView);
        }

        void CreateBottomHalf(Grid grid)
        {


            adMobView.SetValue(Grid.RowProperty, 1);

            grid.Children.Add(adMobView);
            grid.RaiseChild(adMobView);

        }





        /// <summary>
        /// Runs once CocosSharpView has created its native view. The sender is cast with as, so a
        /// sender that is not a CCGameView sets nothing up and runs no scene.
        /// </summary>
        void HandleViewCreated(object sender, System.EventArgs e)
        {
            var gameView = sender as CCGameView;
            if (gameView != null)
            {
                // Fixes the game's logical coordinate space at 480 wide by 800 tall, whatever the
                // device's pixel size.
                gameView.DesignResolution = new CCSizeI(480, 800);
                gameScene = new GameScene(gameView);
                gameView.RunWithScene(gameScene);
            }
        }



    }
}
