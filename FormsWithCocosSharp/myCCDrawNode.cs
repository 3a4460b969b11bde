using CocosSharp;

namespace FormsWithCocosSharp
{
	/// <summary>
	/// A falling block; soundPlayed is set once the block has been resolved at the line.
	/// </summary>
	public class myCCDrawNode : CCDrawNode
	{
		public bool soundPlayed;
	}
}
