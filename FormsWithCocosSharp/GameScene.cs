using CocosSharp;

namespace FormsWithCocosSharp
{
    public class GameScene : CCScene
    {
        // Constructors     
        public GameScene(CCGameView gameView) : base(gameView)
        {


            // Add an initial IntroLayer to this Scene.
            IntroLayer layer = new IntroLayer();
            // The layer is added at construction so the scene already has content when
            // RunWithScene starts it.
            AddLayer(layer);


        }
    }

}
