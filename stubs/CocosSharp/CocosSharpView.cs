// Stand-in for CocosSharp.Forms' view: a Forms View whose ViewCreated the host raises, with a
// CCGameView as sender, when it creates the view's native game view.
using System;
using Xamarin.Forms;

namespace CocosSharp.Forms
{
	public class CocosSharpView : View
	{
		public EventHandler ViewCreated { get; set; }
	}
}
