using CocosSharp;

namespace FormsWithCocosSharp
{
	/// <summary>
	/// A burst piece. It starts with its own velocity, upwards and to one side; Process moves it by
	/// these steps every frame and pulls _yvel down by gravity until it falls at the terminal 12.
	/// </summary>
	public class myParticle : CCDrawNode
	{
		public float _xvel;
		public float _yvel;

		public myParticle()
		{
			_xvel = IntroLayer.numGen.Next(1, 5) * (IntroLayer.numGen.Next(2) == 0 ? -1 : 1);
			_yvel = IntroLayer.numGen.Next(4, 11);
		}
	}
}
