// Stand-in for the CocosSharp engine, which the package registry doesn't serve: no rendering. It keeps
// the node tree, what each draw node drew, the actions, the scheduled updates, the touch listeners and
// the audio asked for, so that the game's code runs as written and the host (stubs/Device) can show it.
// Content files are opened under the app's Assets/Content; a missing one fails as a failed load does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CocosSharp
{
	public struct CCPoint
	{
		public float X, Y;
		public CCPoint(float x, float y) { X = x; Y = y; }
	}

	public struct CCSize
	{
		public float Width, Height;
		public CCSize(float width, float height) { Width = width; Height = height; }
	}

	public struct CCSizeI
	{
		public int Width, Height;
		public CCSizeI(int width, int height) { Width = width; Height = height; }
	}

	public struct CCRect
	{
		public CCPoint Origin;
		public CCSize Size;
		public CCRect(float x, float y, float width, float height) { Origin = new CCPoint(x, y); Size = new CCSize(width, height); }
		public bool ContainsPoint(CCPoint point) =>
			point.X >= Origin.X && point.X <= Origin.X + Size.Width && point.Y >= Origin.Y && point.Y <= Origin.Y + Size.Height;
	}

	public struct CCColor3B
	{
		public byte R, G, B;
		public CCColor3B(byte r, byte g, byte b) { R = r; G = g; B = b; }
		public static readonly CCColor3B Blue = new CCColor3B(0, 0, 255);
	}

	public struct CCColor4B
	{
		public byte R, G, B, A;
		public CCColor4B(byte r, byte g, byte b, byte a) { R = r; G = g; B = b; A = a; }
		public static readonly CCColor4B Blue = new CCColor4B(0, 0, 255, 255);
		public static readonly CCColor4B Green = new CCColor4B(0, 255, 0, 255);
		public static readonly CCColor4B Orange = new CCColor4B(255, 127, 0, 255);
		public static readonly CCColor4B Magenta = new CCColor4B(255, 0, 255, 255);
		public static readonly CCColor4B Red = new CCColor4B(255, 0, 0, 255);
		public static readonly CCColor4B Yellow = new CCColor4B(255, 255, 0, 255);
		public static readonly CCColor4B Gray = new CCColor4B(166, 166, 166, 255);
		public static readonly CCColor4B White = new CCColor4B(255, 255, 255, 255);
		public static readonly CCColor4B Transparent = new CCColor4B(0, 0, 0, 0);
	}

	static class Content
	{
		public static string Open(string name)
		{
			var path = Path.Combine(AppContext.BaseDirectory, "Assets", "Content", name);
			if (!File.Exists(path))
				throw new FileNotFoundException("Content not found: " + name, path);
			return path;
		}
	}

	public class CCNode
	{
		public CCPoint Position;
		public float PositionX { get => Position.X; set => Position.X = value; }
		public float PositionY { get => Position.Y; set => Position.Y = value; }
		public CCPoint AnchorPoint { get; set; }
		public CCSize ContentSize { get; set; }
		public int Tag { get; set; }
		public List<CCNode> Children { get; } = new List<CCNode>();
		public CCNode Parent { get; private set; }
		public List<CCAction> Actions { get; } = new List<CCAction>();
		public virtual CCScene Scene => Parent?.Scene;

		/// <summary>
		/// zOrder is ignored in this stub, so children keep the order they were added in;
		/// CocosSharp draws them by z-order.
		/// </summary>
		public void AddChild(CCNode child, int zOrder = 0)
		{
			child.Parent = this;
			Children.Add(child);
		}

		/// <summary>
		/// cleanup is ignored in this stub; in CocosSharp a true cleanup also stops the child's
		/// actions and scheduled updates.
		/// </summary>
		public void RemoveChild(CCNode child, bool cleanup = true)
		{
			Children.Remove(child);
			child.Parent = null;
		}

		public void AddAction(CCAction action)
		{
			if (!Actions.Contains(action))
				Actions.Add(action);
		}

		public void StopAllActions() => Actions.Clear();
		public CCAction GetActionState(int tag) => Actions.Find(a => a.Tag == tag);
		public void Schedule(Action<float> selector) => Scene.Scheduled.Add(selector);
		public void AddEventListener(CCEventListener listener, CCNode target) => Scene.Listeners.Add(listener);

		// The node's box on the screen, from its parents' positions, its anchor and its size.
		public CCRect BoundingBoxTransformedToWorld
		{
			get
			{
				var origin = Parent == null ? new CCPoint() : Parent.BoundingBoxTransformedToWorld.Origin;
				return new CCRect(origin.X + PositionX - AnchorPoint.X * ContentSize.Width, origin.Y + PositionY - AnchorPoint.Y * ContentSize.Height,
					ContentSize.Width, ContentSize.Height);
			}
		}

		protected internal virtual void AddedToScene() { }

		// One frame of the running actions, for this node and those under it.
		internal void Step(float seconds)
		{
			foreach (var action in Actions.ToList())
				action.Step(this, seconds);
			foreach (var child in Children.ToList())
				child.Step(seconds);
		}
	}

	public class CCLayer : CCNode { }

	public class CCLayerColor : CCLayer
	{
		public CCLayerColor(CCColor4B color) { Color = color; }
		public CCColor4B Color { get; }
	}

	public class CCScene : CCNode
	{
		public CCScene(CCGameView gameView) { }
		public override CCScene Scene => this;
		public List<Action<float>> Scheduled { get; } = new List<Action<float>>();
		public List<CCEventListener> Listeners { get; } = new List<CCEventListener>();

		public void AddLayer(CCLayer layer)
		{
			AddChild(layer);
			layer.AddedToScene();
		}
	}

	public class CCDrawNode : CCNode
	{
		// Each shape drawn, in order: the last one is on top.
		public List<(CCRect Rect, CCColor4B Color)> Drawn { get; } = new List<(CCRect, CCColor4B)>();

		/// <summary>
		/// The border width and color are dropped in this stub; CocosSharp draws the border as well
		/// as the fill.
		/// </summary>
		public void DrawRect(CCRect rect, CCColor4B fillColor, float borderWidth, CCColor4B borderColor) => Draw(rect, fillColor);

		/// <summary>
		/// A line is kept as its bounding box, at least lineWidth tall, in this stub; CocosSharp
		/// draws a segment.
		/// </summary>
		public void DrawLine(CCPoint from, CCPoint to, float lineWidth, CCColor4B color) =>
			Draw(new CCRect(Math.Min(from.X, to.X), Math.Min(from.Y, to.Y), Math.Abs(to.X - from.X), Math.Max(lineWidth, Math.Abs(to.Y - from.Y))), color);

		void Draw(CCRect rect, CCColor4B color)
		{
			Drawn.Add((rect, color));
			ContentSize = new CCSize(Math.Max(ContentSize.Width, rect.Origin.X + rect.Size.Width), Math.Max(ContentSize.Height, rect.Origin.Y + rect.Size.Height));
		}
	}

	public class CCSpriteFrame
	{
		public CCSpriteFrame(string textureFilename) { TextureFilename = textureFilename; }
		public string TextureFilename { get; }
	}

	public class CCSprite : CCNode
	{
		public CCSprite() { }
		/// <summary>
		/// In this stub the file is only checked to exist and ContentSize stays zero; CocosSharp
		/// loads the texture and sizes the sprite to it.
		/// </summary>
		public CCSprite(string fileName) { File = fileName; Content.Open(fileName); }
		public string File { get; }
		public CCSpriteFrame SpriteFrame { get; set; }
	}

	public class CCSpriteSheet
	{
		// The frame names are the keys of the plist's "frames" dictionary.
		public CCSpriteSheet(string plistFileName, string textureFileName)
		{
			Content.Open(textureFileName);
			var frames = XDocument.Load(Content.Open(plistFileName)).Root.Element("dict").Elements("key").First(k => k.Value == "frames").ElementsAfterSelf("dict").First();
			Frames = frames.Elements("key").Select(k => new CCSpriteFrame(k.Value)).ToList();
		}

		public List<CCSpriteFrame> Frames { get; }
	}

	public class CCAnimation
	{
		public CCAnimation(List<CCSpriteFrame> frames, float delayPerUnit) { Frames = frames; DelayPerUnit = delayPerUnit; }
		public List<CCSpriteFrame> Frames { get; }
		public float DelayPerUnit { get; }
	}

	public abstract class CCAction
	{
		public int Tag { get; set; }
		internal abstract void Step(CCNode target, float seconds);
	}

	public class CCAnimate : CCAction
	{
		float elapsed;
		public CCAnimate(CCAnimation animation) { Animation = animation; }
		public CCAnimation Animation { get; }

		/// <summary>
		/// The frames cycle without end in this stub, even without CCRepeatForever; in CocosSharp a
		/// CCAnimate finishes after one pass.
		/// </summary>
		internal override void Step(CCNode target, float seconds)
		{
			elapsed += seconds;
			var frames = Animation.Frames;
			if (target is CCSprite sprite && frames.Count > 0)
				sprite.SpriteFrame = frames[(int)(elapsed / Animation.DelayPerUnit) % frames.Count];
		}
	}

	public class CCRepeatForever : CCAction
	{
		readonly CCAction inner;
		public CCRepeatForever(CCAction action) { inner = action; }
		internal override void Step(CCNode target, float seconds) => inner.Step(target, seconds);
	}

	public enum CCLabelFormat { SpriteFont }

	public class CCLabel : CCNode
	{
		/// <summary>
		/// fontSize and format are ignored and ContentSize stays zero in this stub; CocosSharp
		/// renders the text at that size.
		/// </summary>
		public CCLabel(string text, string fontName, float fontSize, CCLabelFormat format)
		{
			Content.Open(fontName + ".xnb");
			Text = text;
		}

		public string Text { get; set; }
		public CCColor3B Color { get; set; }
	}

	public class CCTouch
	{
		public CCTouch(CCPoint location) { Location = location; }
		public CCPoint Location { get; }
	}

	public class CCEvent { }

	public abstract class CCEventListener { }

	public class CCEventListenerTouchAllAtOnce : CCEventListener
	{
		public Action<List<CCTouch>, CCEvent> OnTouchesEnded { get; set; }
	}

	public class CCAudioEngine
	{
		public static CCAudioEngine SharedEngine { get; } = new CCAudioEngine();

		// The background music that plays (null when none), and the effects played, in order.
		public string BackgroundMusic { get; private set; }
		public List<string> EffectsPlayed { get; } = new List<string>();
		public float BackgroundMusicVolume { get; set; }

		/// <summary>
		/// loop is ignored in this stub; CocosSharp repeats the track only when it is true.
		/// </summary>
		public void PlayBackgroundMusic(string fileName, bool loop)
		{
			Content.Open(fileName);
			BackgroundMusic = fileName;
		}

		public void StopBackgroundMusic(bool releaseData) => BackgroundMusic = null;

		public void PlayEffect(string fileName)
		{
			Content.Open(fileName);
			EffectsPlayed.Add(fileName);
		}
	}

	public class CCGameView
	{
		public CCSizeI DesignResolution { get; set; }
		public CCScene Scene { get; private set; }

		public void RunWithScene(CCScene scene) => Scene = scene;

		// For the host: one frame of the given time, calling what is scheduled and running the actions.
		public void Tick(float seconds)
		{
			foreach (var update in Scene.Scheduled.ToList())
				update(seconds);
			Scene.Step(seconds);
		}

		// For the host: a touch at design coordinates, delivered to the listeners.
		public void Touch(float x, float y)
		{
			foreach (var listener in Scene.Listeners.OfType<CCEventListenerTouchAllAtOnce>().ToList())
				listener.OnTouchesEnded?.Invoke(new List<CCTouch> { new CCTouch(new CCPoint(x, y)) }, new CCEvent());
		}
	}
}
