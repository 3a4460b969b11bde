// Stand-in for the phone that runs the app: it starts the app the way Android does, by creating the
// activity marked MainLauncher and calling its OnCreate, and stands for the user's hands and eyes:
// taps, typing, switches, alerts, the back and home buttons, game touches and waits, and the screen
// shown as text once the work that a command started, server replies included, has finished.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Media;
using CocosSharp;
using CocosSharp.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace PhoneStandIn
{
	public class Phone
	{
		readonly Looper looper = new Looper();
		FormsApplicationActivity activity;
		CocosSharpView gameOwner;
		CCGameView game;

		public string Start()
		{
			SynchronizationContext.SetSynchronizationContext(looper);
			// A new process: nothing that an earlier run left plays.
			foreach (var player in MediaPlayer.Players)
				player.Stop();
			CCAudioEngine.SharedEngine.StopBackgroundMusic(true);
			CCAudioEngine.SharedEngine.EffectsPlayed.Clear();
			var launcher = Assembly.Load("FormsWithCocosSharp.Droid").GetTypes()
				.Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			activity = (FormsApplicationActivity)Activator.CreateInstance(launcher);
			activity.PerformCreate(new Android.OS.Bundle());
			return Settle();
		}

		public string Run(string line)
		{
			var words = line.Trim().Split(' ', 2);
			var arg = words.Length > 1 ? words[1].Trim() : "";
			try
			{
				if (activity.Alert != null && words[0] != "ok")
					throw new InvalidOperationException("an alert is open: ok closes it");
				switch (words[0])
				{
					case "tap":
						var button = Find<Button>(b => b.Text == arg || (b.ImageSource as FileImageSource)?.File == arg || NameOf(b) == arg, "button " + arg);
						if (!button.IsEnabled)
							throw new InvalidOperationException("button " + arg + " is disabled");
						button.SendClicked();
						break;
					case "type":
						var entry = Find<Entry>(e => true, "entry");
						entry.Text = "";
						foreach (var key in arg)
							entry.Text += key;
						break;
					case "toggle":
						var toggle = Find<Switch>(s => NameOf(s) == arg, "switch " + arg);
						toggle.IsToggled = !toggle.IsToggled;
						break;
					case "ok":
						var alert = activity.Alert ?? throw new InvalidOperationException("no alert is open");
						activity.Alert = null;
						alert.SetResult(true);
						break;
					case "back":
						activity.OnBackPressed();
						break;
					case "home":
						activity.PerformPause();
						break;
					case "open":
						activity.PerformResume();
						break;
					case "touch":
						var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
						Game.Touch(xy[0], xy[1]);
						break;
					case "wait":
						var frames = (int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) * 60);
						for (int i = 0; i < frames; i++)
							Game.Tick(1f / 60);
						break;
					default:
						throw new InvalidOperationException("unknown command: " + words[0]);
				}
			}
			catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is IndexOutOfRangeException)
			{
				return e.Message + "\n" + Settle();
			}
			return Settle();
		}

		CCGameView Game => game ?? throw new InvalidOperationException("no game on the screen");

		string Settle()
		{
			looper.RunUntilIdle();
			// As the platform's renderer does: a game view shown for the first time gets its native view.
			var view = Elements(activity.CurrentPage).OfType<CocosSharpView>().FirstOrDefault();
			if (view != gameOwner)
			{
				gameOwner = view;
				game = view == null ? null : new CCGameView();
				view?.ViewCreated?.Invoke(game, EventArgs.Empty);
				looper.RunUntilIdle();
			}
			return Screen();
		}

		public string Screen()
		{
			var page = activity.CurrentPage;
			var text = new StringBuilder("== " + page.GetType().Name);
			if (page.BackgroundImageSource is FileImageSource background)
				text.Append(" (background " + background.File + ")");
			text.AppendLine();
			foreach (var element in Elements(page))
				Show(element, text);
			if (activity.Alert != null)
				text.AppendLine($"alert: {activity.Alert.Title}: {activity.Alert.Message} [{activity.Alert.Cancel}]");
			foreach (var player in MediaPlayer.Players.Where(p => p.IsPlaying))
				text.AppendLine("music: " + player.DataSource);
			var engine = CCAudioEngine.SharedEngine;
			if (engine.BackgroundMusic != null)
				text.AppendLine("game music: " + engine.BackgroundMusic);
			if (engine.EffectsPlayed.Count > 0)
				text.AppendLine("effects: " + string.Join(", ", engine.EffectsPlayed));
			engine.EffectsPlayed.Clear();
			return text.ToString();
		}

		void Show(Element element, StringBuilder text)
		{
			var name = NameOf(element);
			var tag = name == null ? "" : " " + name;
			switch (element)
			{
				case Label label when !string.IsNullOrEmpty(label.Text):
					text.AppendLine(label.Text);
					break;
				case Button button:
					text.AppendLine($"[button{tag}] " + (button.Text ?? (button.ImageSource as FileImageSource)?.File) + (button.IsEnabled ? "" : " (disabled)"));
					break;
				case Entry entry:
					text.AppendLine($"[entry{tag}] {entry.Text}");
					break;
				case Switch toggle:
					text.AppendLine($"[switch{tag}] " + (toggle.IsToggled ? "on" : "off"));
					break;
				case ListView list:
					text.AppendLine("[list]");
					foreach (var item in list.ItemsSource)
					{
						var cell = (ViewCell)list.ItemTemplate.CreateContent();
						cell.BindingContext = item;
						var line = (Label)cell.View;
						text.AppendLine($"  {line.Text} ({ColorName(line.TextColor)})");
					}
					break;
				case CocosSharpView _ when game?.Scene != null:
					text.AppendLine("[game]");
					foreach (var node in game.Scene.Children)
						Show(node, 1, text);
					break;
			}
		}

		// A node of the game, at the screen's coordinates (480 x 800, origin bottom left).
		static void Show(CCNode node, int depth, StringBuilder text)
		{
			var box = node.BoundingBoxTransformedToWorld;
			var at = $" at {box.Origin.X:0},{box.Origin.Y:0}";
			string line;
			switch (node)
			{
				case CCLabel label:
					line = $"label \"{label.Text}\"";
					break;
				case CCSprite sprite:
					line = "sprite " + (sprite.SpriteFrame?.TextureFilename ?? sprite.File ?? "(no frame)") + (sprite.Actions.Count > 0 ? " (animated)" : "") + at;
					break;
				case CCDrawNode draw when draw.Drawn.Count > 0 && draw.Drawn[^1].Color.A > 0:
					var shape = draw.Drawn[^1].Rect;
					line = $"{ColorName(draw.Drawn[^1].Color)} {shape.Size.Width:0}x{shape.Size.Height:0} at {box.Origin.X + shape.Origin.X:0},{box.Origin.Y + shape.Origin.Y:0}";
					if (node.Parent is CCDrawNode)
					{
						float x = node.PositionX + shape.Origin.X;
						int first = (int)(x / 95) + 1, last = (int)((x + shape.Size.Width - 1) / 95) + 1;
						line += first == last ? $" lane {first}" : $" lanes {first}-{last}";
					}
					break;
				case CCDrawNode _:
					line = "board" + at;
					break;
				default:
					line = node.GetType().Name;
					break;
			}
			text.AppendLine(new string(' ', depth * 2) + line);
			foreach (var child in node.Children)
				Show(child, depth + 1, text);
		}

		T Find<T>(Func<T, bool> match, string what) where T : Element =>
			Elements(activity.CurrentPage).OfType<T>().FirstOrDefault(match) ?? throw new InvalidOperationException("no " + what + " on the screen");

		static IEnumerable<Element> Elements(Element root)
		{
			yield return root;
			foreach (var child in root.LogicalChildren)
				foreach (var element in Elements(child))
					yield return element;
		}

		// The x:Name that the page gives an element, if any.
		string NameOf(Element element)
		{
			var page = activity.CurrentPage;
			return page.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(f => f.GetValue(page) == element)?.Name;
		}

		static string ColorName<TColor>(TColor color) =>
			typeof(TColor).GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => f.FieldType == typeof(TColor) && f.GetValue(null).Equals(color))?.Name ?? color.ToString();
	}

	// The main thread's message queue: what the app posts back to it runs here, in order.
	class Looper : SynchronizationContext
	{
		readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

		static readonly HttpWatch http;

		// Listens before the app sends anything.
		static Looper() => http = new HttpWatch();

		public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
		public override void Send(SendOrPostCallback d, object state) => d(state);
		public override SynchronizationContext CreateCopy() => this;

		// Runs the posted work until none is left, no HTTP request is in flight and the last reply
		// has had time to post its continuation.
		public void RunUntilIdle()
		{
			while (true)
			{
				if (queue.TryTake(out var work, 10))
					work();
				else if (HttpWatch.InFlight == 0 && Environment.TickCount64 - HttpWatch.LastReply > 150)
					return;
			}
		}
	}

	// Counts the app's HTTP requests in flight, from the runtime's HTTP telemetry: a request stops
	// once its reply has been read, just before the app's code continues.
	class HttpWatch : EventListener
	{
		public static int InFlight;
		public static long LastReply;

		protected override void OnEventSourceCreated(EventSource source)
		{
			if (source.Name == "System.Net.Http")
				EnableEvents(source, EventLevel.Informational);
		}

		protected override void OnEventWritten(EventWrittenEventArgs e)
		{
			if (e.EventName == "RequestStart")
				Interlocked.Increment(ref InFlight);
			else if (e.EventName == "RequestStop")
			{
				LastReply = Environment.TickCount64;
				Interlocked.Decrement(ref InFlight);
			}
		}
	}
}
