/*
 * Runs one round of a falling-block color game on a CocosSharp layer. The constructor builds the
 * sprites, the two boards and a line of one, two or four colored segments, the count set by the
 * static DIFlevel; AddedToScene then wires touch input and schedules Process every frame. Process
 * drops blocks down four columns of gameBoard. A block whose color tag equals the color index of
 * the segment over its column scores when it reaches the line; any other block bursts into pieces
 * on particleBoard and hangs a rectangle of its color under the creature on the right.
 * OnTouchesEnded toggles a tapped block between its segment's color and gray, and
 * handleCadreAndspeed raises the speed and recolors the segments as the score grows. The methods
 * share drawNodes (kept oldest to newest), the BORDER indices and the overNodes stack, and the
 * round ends once five rectangles hang there.
 */
using System;
using System.Collections.Generic;
using CocosSharp;
using FormsWithCocosSharp.Helpers;

namespace FormsWithCocosSharp
{
	/// <summary>
	/// Layer that holds all the state for one round. DIFlevel is read in the constructor, so it
	/// must be set before a new IntroLayer is built.
	/// </summary>
	public class IntroLayer : CCLayerColor
	{
		/// <summary>
		/// Sets how the line is split: 1 gives one full-width segment, 2 gives two halves, and 3
		/// gives four quarters, one per column. Any other value matches no case in the switches
		/// that read it.
		/// </summary>
		public static int DIFlevel = 3;
		/// <summary>
		/// GRAVITY and TERMINAL_VELOCITY act on burst pieces once per frame, in board units, not
		/// per second.
		/// </summary>
		int GRAVITY = 1;
		int TERMINAL_VELOCITY = 12;
		/// <summary>
		/// Count of blocks that crossed the line in a matching color. It is shown in scoreL and
		/// stored as the best score for the level at game over.
		/// </summary>
		int score;
		/// <summary>
		/// Height of each rectangle stacked under the creature, and also the step by which each new
		/// one is placed below the one before it.
		/// </summary>
		int overHeight = 135;
		/// <summary>
		/// Counts scores since the last color change. At 5 it resets, and handleCadreAndspeed then
		/// picks new segment colors and clears three blocks.
		/// </summary>
		int scoreCadre;
		/// <summary>
		/// Counts scores since the last plain speed-up. At 10 it resets and adds 20 to SPEED.
		/// </summary>
		int scoreSpeed;
		/// <summary>
		/// Single random source for colors, columns and sound picks. It is seeded from the current
		/// millisecond, so it starts from one of 1000 seeds.
		/// </summary>
		public static Random numGen = new Random(DateTime.Now.Millisecond);
		CCLabel scoreL;
		/// <summary>
		/// Set once at game over and never cleared in this class.
		/// </summary>
		bool isEndGame;
		/// <summary>
		/// Makes the switch to the panic music in generateOverRectangle happen only once.
		/// </summary>
		bool isFinal;
		List<myParticle> Particles = new List<myParticle>(); 
		CCSprite background;
		/// <summary>
		/// Added as a child only at game over.
		/// </summary>
		CCSprite censored;
		CCSprite stal; 
		/// <summary>
		/// Creature sprite. It is the first entry of overNodes, so it rises with the stack.
		/// </summary>
		CCSprite axolotl;
		CCSpriteSheet axolotl_sheet;

		/// <summary>
		/// Direction of each segment's bob: +1 is up and -1 is down. Segments 2 and 4 start at y 20
		/// moving down while 1 and 3 start at 0 moving up, so neighbouring segments move in
		/// opposite phase.
		/// </summary>
		int sens = 1;
		int sens2 = -1;
		int sens3 = 1;
		int sens4 = -1;

		/// <summary>
		/// Block fall speed in board units per second. handleCadreAndspeed raises it.
		/// </summary>
		float SPEED = 120f;
		/// <summary>
		/// Holds the falling blocks and the line segments. It sits at (20, 60) with a 380 by 700
		/// area split into four columns, each 95 wide.
		/// </summary>
		CCDrawNode gameBoard;
		/// <summary>
		/// Holds only the burst pieces; Process casts every child to myParticle.
		/// </summary>
		CCDrawNode particleBoard;
		/// <summary>
		/// Gray base at x 400 under the creature. It is the second entry of overNodes.
		/// </summary>
		CCDrawNode socle;

		/// <summary>
		/// Line segments that blocks are judged against. Only those the level needs are drawn and
		/// added to gameBoard; the others stay empty nodes.
		/// </summary>
		CCDrawNode Laser;
		CCDrawNode Laser2;
		CCDrawNode Laser3;
		CCDrawNode Laser4;

		/// <summary>
		/// Segment colors. Each one is always colorTab[index - 1], where index is the matching
		/// BORDER value.
		/// </summary>
		CCColor4B BORDERColor;
		CCColor4B BORDERColor2;
		CCColor4B BORDERColor3;
		CCColor4B BORDERColor4;

		/// <summary>
		/// Segment color indices, 1 to 6. A block passes when its Tag equals the index of the
		/// segment over its column.
		/// </summary>
		int BORDER;
		int BORDER2;
		int BORDER3;
		int BORDER4;

		/// <summary>
		/// Walking animation, tagged 1 so that Process can ask GetActionState(1) whether it is
		/// still running.
		/// </summary>
		CCRepeatForever walkingRepeat;

		/// <summary>
		/// Falling blocks in creation order. Index 0 is the oldest and lowest and the last entry is
		/// the newest and highest; every new block is placed 180 above the last entry.
		/// </summary>
		List<myCCDrawNode> drawNodes = new List<myCCDrawNode>();
		/// <summary>
		/// Starts with the creature and its base. Each failed block appends a rectangle below the
		/// last entry, and Process raises the whole list together.
		/// </summary>
		List<CCNode> overNodes = new List<CCNode>();

		/// <summary>
		/// Tag-to-color table. Tags 1 to 6 are the playable colors, found at index tag - 1; tag 7
		/// (gray) marks a block the player has set to fail.
		/// </summary>
		CCColor4B[] colorTab = new CCColor4B[] { CCColor4B.Blue, CCColor4B.Green, CCColor4B.Orange, CCColor4B.Magenta, CCColor4B.Red, CCColor4B.Yellow, CCColor4B.Gray };

		/// <summary>
		/// Builds the scene. changeBorderColor runs first to pick the segment color indices while
		/// the laser nodes are still null, which its null checks allow; the segments are then drawn
		/// below with those colors.
		/// </summary>
		public IntroLayer() : base(CCColor4B.Blue)
		{
			socle = new CCDrawNode();
			changeBorderColor();
			if (profile.isMusic)
				CCAudioEngine.SharedEngine.PlayBackgroundMusic("Music/Mainthemefinal.mp3", true);
			CCAudioEngine.SharedEngine.BackgroundMusicVolume = 0.2f;
			// Built while score is 0, so it shows 0 until handleCadreAndspeed first updates the
			// text.
			scoreL = new CCLabel ("SCORE: " + score.ToString (), "fonts/MarkerFelt", 22, CCLabelFormat.SpriteFont){ Color = CCColor3B.Blue};
			background = new CCSprite ("Images/" + profile.backgroundPic + ".jpg");
			censored = new CCSprite ("Images/censored.png");
			stal = new CCSprite ("Images/tue.png");
			axolotl = new CCSprite ();
			axolotl_sheet = new CCSpriteSheet("Images/jack/axolotl.plist", "Images/jack/axolotl.png");

			// Walk frames are those whose texture name contains "walk". Each is shown for 0.5 s
			// and the sequence repeats forever.
			List<CCSpriteFrame> walkFrames = axolotl_sheet.Frames.FindAll(e =>
				{
					return e.TextureFilename.Contains("walk");
				});
			var animWalk = new CCAnimation(walkFrames, 0.5f);

			walkingRepeat = new CCRepeatForever(new CCAnimate(animWalk));
			walkingRepeat.Tag = 1;
			axolotl.AddAction(walkingRepeat);
			// Sprites here use a top-left anchor, so each position gives the sprite's top-left
			// corner; the background and stal hang down from y 800.
			background.Position = new CCPoint (0f, 800f);
			background.AnchorPoint = new CCPoint (0f, 1f);
			censored.Position = new CCPoint (375f, 780f);
			censored.AnchorPoint = new CCPoint (0f, 1f);
			scoreL.Position = new CCPoint (10f,790f);
			scoreL.AnchorPoint = new CCPoint (0f,1f);
			stal.Position = new CCPoint (420f, 800f);
			stal.AnchorPoint = new CCPoint (0f, 1f);
			axolotl.Position = new CCPoint(400f, 120f);
			axolotl.AnchorPoint = new CCPoint (0f, 1f);
			socle.AnchorPoint = new CCPoint (0, 1f);
			socle.Position = new CCPoint (400, 00f);
			gameBoard = new CCDrawNode();
			particleBoard = new CCDrawNode ();
			Laser = new CCDrawNode ();
			Laser2 = new CCDrawNode ();
			Laser3 = new CCDrawNode ();
			Laser4 = new CCDrawNode ();
			// The base is a 76 by 45 gray box, the same width as the rectangles later stacked
			// under it.
			socle.DrawRect (new CCRect (0,0,76,45),CCColor4B.Gray,2,CCColor4B.White);
			gameBoard.DrawRect(new CCRect(0, 0, 380, 700), CCColor4B.Transparent, 4, CCColor4B.Transparent);
			particleBoard.DrawRect (new CCRect (0,0,380,700),CCColor4B.Transparent,4,CCColor4B.Transparent);
			// Draws the segments across the 380-wide board: one of 380, two of 190, or four of 95
			// that line up with the four columns. Segments 2 and 4 start raised to y 20.
			switch (DIFlevel) {
			case 1:
				Laser.DrawLine (new CCPoint (0, 0), new CCPoint (380, 0), 3, BORDERColor);
				break;
			case 2:
				Laser.DrawLine (new CCPoint (0, 0), new CCPoint (190, 0), 3, BORDERColor);
				Laser2.DrawLine (new CCPoint (190, 0), new CCPoint (380, 0), 3, BORDERColor2);
				Laser2.PositionY = 20;
				break;
			case 3: 
				Laser.DrawLine (new CCPoint (0, 0), new CCPoint (95, 0), 3, BORDERColor);
				Laser2.DrawLine (new CCPoint (95, 0), new CCPoint (190, 0), 3, BORDERColor2);
				Laser3.DrawLine (new CCPoint (190, 0), new CCPoint (285, 0), 3, BORDERColor3);
				Laser4.DrawLine (new CCPoint (285, 0), new CCPoint (380, 0), 3, BORDERColor4);
				Laser2.PositionY = 20;
				Laser4.PositionY = 20;
				break;
			} 
			// Both boards share this offset, so piece positions copied from blocks on gameBoard
			// land at the same spot on screen.
			gameBoard.Position = new CCPoint(20, 60); 
			particleBoard.Position = new CCPoint (20, 60);
			gameBoard.ContentSize = new CCSize (380, 700);
			particleBoard.ContentSize = new CCSize (380, 700);
			AddChild(background,0);
			AddChild(stal,0);
			AddChild(axolotl,0); 
			AddChild (socle, 0);
			overNodes.Add (axolotl);
			overNodes.Add (socle);
			// Six starting blocks at y 800 to 1700 in steps of 180, above the 700-high board, so
			// they fall into view end to end. Each gets color 1 to 6 from Next(1,7) and column 1
			// to 4 from Next(1,5).
			gameBoard.AddChild(generateRectangle(numGen.Next(1,7), 800, numGen.Next(1,5)));
			gameBoard.AddChild(generateRectangle(numGen.Next(1,7), 980, numGen.Next(1,5)));
			gameBoard.AddChild(generateRectangle(numGen.Next(1,7), 1160, numGen.Next(1,5)));
			gameBoard.AddChild(generateRectangle(numGen.Next(1,7), 1340, numGen.Next(1,5)));
			gameBoard.AddChild(generateRectangle(numGen.Next(1,7), 1520, numGen.Next(1,5)));
			gameBoard.AddChild(generateRectangle(numGen.Next(1,7), 1700, numGen.Next(1,5)));
			AddChild (gameBoard,0);
			AddChild (particleBoard,0);
			// Only the segments this level uses become children of gameBoard.
			switch (DIFlevel) {
			case 1:
				gameBoard.AddChild (Laser);
				break;
			case 2:
				gameBoard.AddChild (Laser); 
				gameBoard.AddChild (Laser2);
				break;
			case 3:
				gameBoard.AddChild (Laser); 
				gameBoard.AddChild (Laser2); 
				gameBoard.AddChild (Laser3); 
				gameBoard.AddChild (Laser4);
				break;
			}
			AddChild(scoreL,0);
		}

		/// <summary>
		/// Once the layer is in a scene, hooks up touch-end handling and schedules Process every
		/// frame. Nothing moves before this runs.
		/// </summary>
		protected override void AddedToScene()
		{
			base.AddedToScene();
			var touchListener = new CCEventListenerTouchAllAtOnce();
			touchListener.OnTouchesEnded = OnTouchesEnded;

			AddEventListener(touchListener, this);

			Schedule (Process);
		}
		/// <summary>
		/// Called once per scored block. Every 10th score adds 20 to SPEED; every 5th adds another
		/// 20, picks new segment colors, and bursts the three oldest blocks into six pieces, then
		/// places three new ones above the top. Example from 120: score 5 gives 140, score 10 fires
		/// both counters for 180, score 15 gives 200, and score 20 gives 240.
		/// </summary>
		void handleCadreAndspeed(){
			scoreL.Text = "SCORE: " + score.ToString ();
			scoreSpeed++;
			scoreCadre++;
			if (scoreSpeed >= 10) {
				scoreSpeed = 0;
				SPEED += 20f;  
			}
			if (scoreCadre >= 5) {
				SPEED += 20f;
				scoreCadre = 0;
				changeBorderColor ();
				if (profile.isSound)
					CCAudioEngine.SharedEngine.PlayEffect ("Sound/colorchangealt.wav");
				// Needs at least four blocks in drawNodes: three are taken from the front, and the
				// last remaining one then sets where the new blocks go.
				gameBoard.Children.Remove (drawNodes [0]);
				// Each removed block becomes two pieces, at its Y and at Y + 90, covering the
				// lower and upper halves of the 180-high block.
				particleBoard.AddChild (generateParticle (drawNodes [0].Tag, drawNodes [0].PositionY,drawNodes[0].PositionX),0);
				particleBoard.AddChild (generateParticle (drawNodes [0].Tag, drawNodes [0].PositionY+90,drawNodes[0].PositionX),0);
				drawNodes.Remove (drawNodes [0]);
				gameBoard.Children.Remove (drawNodes [0]);
				particleBoard.AddChild (generateParticle (drawNodes [0].Tag, drawNodes [0].PositionY,drawNodes[0].PositionX),0);
				particleBoard.AddChild (generateParticle (drawNodes [0].Tag, drawNodes [0].PositionY+90,drawNodes[0].PositionX),0);
				drawNodes.Remove (drawNodes [0]);
				gameBoard.Children.Remove (drawNodes [0]);
				particleBoard.AddChild (generateParticle (drawNodes [0].Tag, drawNodes [0].PositionY,drawNodes[0].PositionX),0);
				particleBoard.AddChild (generateParticle (drawNodes [0].Tag, drawNodes [0].PositionY+90,drawNodes[0].PositionX),0);
				drawNodes.Remove (drawNodes [0]);
				// Each call appends to drawNodes, so the next call stacks on the block just made.
				// The three new blocks land at top + 180, top + 360 and top + 540.
				gameBoard.AddChild(generateRectangle(numGen.Next(1,7), (int)drawNodes[drawNodes.Count-1].PositionY+180, numGen.Next(1,5)));
				gameBoard.AddChild(generateRectangle(numGen.Next(1,7), (int)drawNodes[drawNodes.Count-1].PositionY+180, numGen.Next(1,5)));
				gameBoard.AddChild(generateRectangle(numGen.Next(1,7), (int)drawNodes[drawNodes.Count-1].PositionY+180, numGen.Next(1,5)));
			}
		}
		/// <summary>
		/// Builds a 95 by 90 piece in the color of tag num (1 to 7, read at index num - 1) at the
		/// given board position. The caller adds it to particleBoard. The arguments take y before
		/// x.
		/// </summary>
		myParticle generateParticle(int num,float yPos,float xpos){
			CCColor4B tmpColor = colorTab [num-1];
			myParticle tmp = new myParticle();
			tmp.DrawRect(new CCRect(0f, 0f, 95f, 90f), tmpColor, 2, CCColor4B.White); 
			tmp.Position = new CCPoint(xpos, yPos);
			tmp.Tag = num;
			return tmp;
		}
		/// <summary>
		/// Hangs a rectangle of the failed block's color under the stack and switches the creature
		/// to its angry frame. overNodes holds the creature, the base and at most five rectangles,
		/// so a count of 7 returns early.
		/// </summary>
		void generateOverRectangle(int num){
			if (overNodes.Count >= 7)
				return;
			// A count of 5 means three rectangles already hang there, so the fourth one switches
			// to the panic music, once.
			if (overNodes.Count == 5 && !isFinal) {
				isFinal = true;
				CCAudioEngine.SharedEngine.StopBackgroundMusic (false);
				if (profile.isMusic)
					CCAudioEngine.SharedEngine.PlayBackgroundMusic("Music/Panicthemefinal.mp3",true);
			}
			// Stopping all actions removes the walk. Process reads that as the cue to restart it,
			// or to end the game once the stack is lifted.
			axolotl.StopAllActions ();
			axolotl.SpriteFrame = axolotl_sheet.Frames.Find (e => {
				return e.TextureFilename.Contains ("angry");
			});
			CCColor4B tmpcolor = new CCColor4B ();
			// Uses the same color per tag as colorTab, including 7 for gray.
			switch (num) {
			case 1:
				tmpcolor = CCColor4B.Blue;
				break;
			case 2:
				tmpcolor = CCColor4B.Green;
				break;
			case 3:
				tmpcolor = CCColor4B.Orange;
				break;
			case 4:
				tmpcolor = CCColor4B.Magenta;
				break;
			case 5:
				tmpcolor = CCColor4B.Red;
				break;
			case 6:
				tmpcolor = CCColor4B.Yellow;
				break;
			case 7:
				tmpcolor = CCColor4B.Gray;
				break;
			} 
			CCDrawNode rect = new CCDrawNode();
			rect.DrawRect(new CCRect(0f, 0f, 76f, overHeight), tmpcolor, 2f, CCColor4B.White);

			// Placed overHeight below the last stack entry, at x 400 under the base. Example: with
			// the base at y 0, the first rectangle goes to -135; Process then lifts the whole
			// stack at 200 per second until that rectangle reaches 0, which takes about 0.68 s.
			rect.Position = new CCPoint ( 400f, overNodes[overNodes.Count-1].PositionY - overHeight);
			rect.Tag = num;
			overNodes.Add (rect);
			AddChild (rect,0);
		} 
		/// <summary>
		/// Creates a 95 by 180 block with color tag num (1 to 6) in column xpos (1 to 4), appends
		/// it to drawNodes and returns it. The caller must add it to gameBoard. yPos is in board
		/// units.
		/// </summary>
		CCDrawNode generateRectangle(int num,int yPos,int xpos){
			CCColor4B tmpcolor = new CCColor4B ();
			switch (num) {
			case 1:
				tmpcolor = CCColor4B.Blue;
				break;
			case 2:
				tmpcolor = CCColor4B.Green;
				break;
			case 3:
				tmpcolor = CCColor4B.Orange;
				break;
			case 4:
				tmpcolor = CCColor4B.Magenta;
				break;
			case 5:
				tmpcolor = CCColor4B.Red;
				break;
			case 6:
				tmpcolor = CCColor4B.Yellow;
				break;
			} 
			// Maps columns 1 to 4 to left edges 0, 95, 190 and 285. Process and OnTouchesEnded
			// switch on these exact values to find the segment for each block.
			switch (xpos) {
			case 1:
				xpos = 0;
				break;
			case 2:
				xpos = 95;
				break;
			case 3:
				xpos = 190;
				break;
			case 4:
				xpos = 285;
				break;
			}
			myCCDrawNode rect = new myCCDrawNode();
			rect.DrawRect(new CCRect(0f, 0f, 95f, 180f), tmpcolor, 2f, CCColor4B.White);
			// Appending keeps drawNodes in creation order, which callers rely on when they read
			// the last entry as the top block.
			drawNodes.Add (rect);
			rect.Position = new CCPoint (xpos, yPos);
			rect.Tag = num;
			return rect;
		}
		/// <summary>
		/// Picks a new random color index, 1 to 6, for each segment the level uses and redraws each
		/// of those segments that exists. Blocks already scored keep their result because
		/// soundPlayed is set; blocks still falling are judged against the new colors.
		/// </summary>
		public void changeBorderColor(){
			switch (DIFlevel) {
			case 1: 
				BORDER = numGen.Next (1, 7); 
				BORDERColor = colorTab [BORDER-1];
				if(Laser != null) 
					Laser.DrawLine (new CCPoint (0, 0), new CCPoint (380, 0), 3, BORDERColor);
				break;
			case 2:
				BORDER = numGen.Next (1, 7); 
				BORDER2 = numGen.Next (1, 7); 
				BORDERColor = colorTab [BORDER-1];
				BORDERColor2 = colorTab [BORDER2-1];
				if(Laser != null) 
					Laser.DrawLine (new CCPoint (0, 0), new CCPoint (190, 0), 3, BORDERColor);
				if (Laser2 != null)
					Laser2.DrawLine (new CCPoint (190, 0), new CCPoint (380, 0), 3, BORDERColor2);
				break;
			case 3:
				BORDER3 = numGen.Next (1, 7); 
				BORDER = numGen.Next (1, 7); 
				BORDER2 = numGen.Next (1, 7); 
				BORDER4 = numGen.Next (1, 7); 
				BORDERColor3 = colorTab [BORDER3-1];
				BORDERColor = colorTab [BORDER-1];
				BORDERColor2 = colorTab [BORDER2-1];
				BORDERColor4 = colorTab [BORDER4-1];
				if(Laser != null)
					Laser.DrawLine (new CCPoint (0, 0), new CCPoint (95, 0), 3, BORDERColor);
				if(Laser2 != null) 
					Laser2.DrawLine (new CCPoint (95, 0), new CCPoint (190, 0), 3, BORDERColor2);
				if (Laser3 != null)
					Laser3.DrawLine (new CCPoint (190, 0), new CCPoint (285, 0), 3, BORDERColor3);
				if (Laser4 != null)
					Laser4.DrawLine (new CCPoint (285, 0), new CCPoint (380, 0), 3, BORDERColor4); 
				break;
			}
		}
		/// <summary>
		/// Per-frame update: raises the creature's stack, moves the lasers, drops the blocks and
		/// resolves each one at the line, then moves the burst pieces. Block movement stops once
		/// isEndGame is set, but pieces keep falling.
		/// </summary>
		void Process(float seconds){
			// Any exception during a frame is caught and dropped at the end, which ends that
			// frame's work early; the next frame runs as usual.
			try{
				if (!isEndGame) {
					// More than two entries means at least one rectangle hangs below the creature
					// and its base.
					if (overNodes.Count > 2) { 
						// The newest rectangle is still below y 0, so the whole stack is lifted at
						// 200 units per second. The walk restart and the game-over check wait
						// until it is up.
						if (overNodes[overNodes.Count - 1].PositionY < 0f) {
							foreach (CCNode node in overNodes)
								node.PositionY += 200f * seconds;
						}
						else if (axolotl.GetActionState (1) == null) {
							// Fewer than 7 entries (under five rectangles) resumes walking; 7
							// entries ends the game.
							if (overNodes.Count < 7) {
								axolotl.AddAction (walkingRepeat);
							} else {
								axolotl.StopAllActions ();
								CCAudioEngine.SharedEngine.StopBackgroundMusic (false);
								axolotl.SpriteFrame = axolotl_sheet.Frames.Find (e => {
									return e.TextureFilename.Contains ("dead");
								});
								// Stores the score as the level's best when it beats the stored
								// value.
								switch (DIFlevel) {
								case 1:
									if (score > Settings.easySettings)
										Settings.easySettings = score;
									break;
								case 2:
									if (score > Settings.mediumSettings)
										Settings.mediumSettings = score;
									break;
								case 3:
									if (score > Settings.hardSettings)
										Settings.hardSettings = score;
									break;
								}
								if(profile.isSound){
									CCAudioEngine.SharedEngine.PlayEffect ("Sound/mort.wav");
									CCAudioEngine.SharedEngine.PlayEffect ("Sound/doh.wav");
								}
								AddChild (censored,0);
								isEndGame = true;
							}
						}
					}
					// Each segment bobs between y 0 and 20 at 20 units per second and turns when
					// it reaches or passes a bound, so one step may carry it slightly past the
					// bound. This moves only the drawing: blocks are judged at board y 0 whatever
					// the segment's height.
					switch (DIFlevel) {
					case 1:
						if (Laser.PositionY <= 0)
							sens = 1;
						else if (Laser.PositionY >= 20)
							sens = -1;
						Laser.PositionY += 20f * seconds * sens;   
						break;
					case 2:
						if (Laser.PositionY <= 0)
							sens = 1;
						else if (Laser.PositionY >= 20)
							sens = -1;
						if (Laser2.PositionY <= 0)
							sens2 = 1;
						else if (Laser2.PositionY >= 20)
							sens2 = -1;
						Laser.PositionY+= 20f * seconds * sens;   
						Laser2.PositionY += 20f * seconds * sens2; 
						break;
					case 3:
						if (Laser.PositionY <= 0)
							sens = 1;
						else if (Laser.PositionY >= 20)
							sens = -1;
						if (Laser2.PositionY <= 0)
							sens2 = 1;
						else if (Laser2.PositionY >= 20)
							sens2 = -1;
						if (Laser3.PositionY <= 0)
							sens3 = 1;
						else if (Laser3.PositionY >= 20)
							sens3 = -1;
						if (Laser4.PositionY <= 0)
							sens4 = 1;
						else if (Laser4.PositionY >= 20)
							sens4 = -1;
						Laser.PositionY+= 20f * seconds * sens;   
						Laser2.PositionY+= 20f * seconds * sens2;  
						Laser3.PositionY+= 20f * seconds * sens3;
						Laser4.PositionY+= 20f * seconds * sens4;
						break;
					}
					// Walks the list from the end, so removing entry i skips no entry still to be
					// visited. Blocks appended during the loop sit past i and are first moved in
					// the next frame.
					for (int i = drawNodes.Count - 1; i >= 0; i--) {
						drawNodes [i].PositionY -= SPEED * seconds; 
						// The segment that judges a block comes from its column. On level 1 every
						// column uses BORDER; on level 2 columns 0 and 95 use BORDER and 190 and
						// 285 use BORDER2; on level 3 each column has its own index.
						switch (DIFlevel) {
						case 1: 
							// Match: the block scores once when its bottom reaches y 0, then keeps
							// falling through the line. It is dropped at -240, when its top is at
							// board -60, the layer's bottom edge since gameBoard sits at y 60, and
							// a new block is placed 180 above the top one.
							if (drawNodes [i].Tag == BORDER) {
								if (drawNodes [i].PositionY <= 0 && !drawNodes[i].soundPlayed) {
									drawNodes [i].soundPlayed = true;
									if (profile.isSound) {
										// Picks one of four pass sounds with Next(1,5).
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/passe" + numGen.Next (1, 5).ToString () + ".wav");
									}
									score++;
									handleCadreAndspeed ();
								}
								if (drawNodes [i].PositionY <= -240) {
									gameBoard.Children.Remove (drawNodes [i]);
									drawNodes.Remove (drawNodes [i]);
									gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
								}
							} else { 
								// Mismatch, including gray tag 7, which never equals an index from
								// 1 to 6. At y 0 the block is removed, replaced at the top, burst
								// into two pieces, and adds a rectangle of its color to the stack.
								if (drawNodes [i].PositionY <= 0) {
									gameBoard.Children.Remove (drawNodes [i]);
									// The replacement is appended before this block leaves
									// drawNodes, so index i still points at it for the burst and
									// stack calls below.
									gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
									if (!drawNodes [i].soundPlayed) {
										drawNodes [i].soundPlayed = true;
										if (profile.isSound) {
											CCAudioEngine.SharedEngine.PlayEffect ("Sound/passepas.wav");
										}
									}
									particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY,drawNodes[i].PositionX),0);
									particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY + 90,drawNodes[i].PositionX),0);
									generateOverRectangle(drawNodes [i].Tag);
									drawNodes.Remove (drawNodes [i]);
								}
							}
							break;
						case 2:
							// PositionX is always 0, 95, 190 or 285 as set by generateRectangle,
							// so the int cast picks the column exactly.
							switch ((int)drawNodes [i].PositionX) {
							case 0:
								if (drawNodes [i].Tag == BORDER) {
									if (drawNodes [i].PositionY <= 0 && !drawNodes [i].soundPlayed) {
										drawNodes [i].soundPlayed = true;
										if (profile.isSound) {
											CCAudioEngine.SharedEngine.PlayEffect ("Sound/passe" + numGen.Next (1, 5).ToString () + ".wav");
										}
										score++;
										handleCadreAndspeed ();
									}
									if (drawNodes [i].PositionY <= -240) {
										gameBoard.Children.Remove (drawNodes [i]);
										drawNodes.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
									}
								} else {
									if (drawNodes [i].PositionY <= 0) {
										gameBoard.Children.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
										if (!drawNodes [i].soundPlayed) {
											drawNodes [i].soundPlayed = true;
											if (profile.isSound) {
												CCAudioEngine.SharedEngine.PlayEffect ("Sound/passepas.wav");
											}
										}
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY,drawNodes[i].PositionX),0);
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY + 90,drawNodes[i].PositionX),0);
										generateOverRectangle(drawNodes [i].Tag);
										drawNodes.Remove (drawNodes [i]);
									}
								}
								break;
							case 95:
								if (drawNodes [i].Tag == BORDER) {
									if (drawNodes [i].PositionY <= 0 && !drawNodes [i].soundPlayed) {
										drawNodes [i].soundPlayed = true;
										if (profile.isSound) {
											CCAudioEngine.SharedEngine.PlayEffect ("Sound/passe" + numGen.Next (1, 5).ToString () + ".wav");
										}
										score++;
										handleCadreAndspeed ();
									}
									if (drawNodes [i].PositionY <= -240) {
										gameBoard.Children.Remove (drawNodes [i]);
										drawNodes.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
									}
								} else {
									if (drawNodes [i].PositionY <= 0) {
										gameBoard.Children.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
										if (!drawNodes [i].soundPlayed) {
											drawNodes [i].soundPlayed = true;
											if (profile.isSound) {
												CCAudioEngine.SharedEngine.PlayEffect ("Sound/passepas.wav");
											}
										}
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY,drawNodes[i].PositionX),0);
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY + 90,drawNodes[i].PositionX),0);
										generateOverRectangle(drawNodes [i].Tag);
										drawNodes.Remove (drawNodes [i]);
									}
								}
								break;
							case 190:
								// Right half of the board: judged against BORDER2.
								if (drawNodes [i].Tag == BORDER2) {
									if (drawNodes [i].PositionY <= 0 && !drawNodes [i].soundPlayed) {
										drawNodes [i].soundPlayed = true;
										if (profile.isSound) {
											CCAudioEngine.SharedEngine.PlayEffect ("Sound/passe" + numGen.Next (1, 5).ToString () + ".wav");
										}
										score++;
										handleCadreAndspeed ();
									}
									if (drawNodes [i].PositionY <= -240) {
										gameBoard.Children.Remove (drawNodes [i]);
										drawNodes.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
									}
								} else {
									if (drawNodes [i].PositionY <= 0) {
										gameBoard.Children.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
										if (!drawNodes [i].soundPlayed) {
											drawNodes [i].soundPlayed = true;
											if (profile.isSound) {
												CCAudioEngine.SharedEngine.PlayEffect ("Sound/passepas.wav");
											}
										}
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY,drawNodes[i].PositionX),0);
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY + 90,drawNodes[i].PositionX),0);
										generateOverRectangle(drawNodes [i].Tag);
										drawNodes.Remove (drawNodes [i]);
									}
								}
								break;
							case 285:
								if (drawNodes [i].Tag == BORDER2) {
									if (drawNodes [i].PositionY <= 0 && !drawNodes [i].soundPlayed) {
										drawNodes [i].soundPlayed = true;
										if (profile.isSound) {
											CCAudioEngine.SharedEngine.PlayEffect ("Sound/passe" + numGen.Next (1, 5).ToString () + ".wav");
										}
										score++;
										handleCadreAndspeed ();
									}
									if (drawNodes [i].PositionY <= -240) {
										gameBoard.Children.Remove (drawNodes [i]);
										drawNodes.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
									}
								} else {
									if (drawNodes [i].PositionY <= 0) {
										gameBoard.Children.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
										if (!drawNodes [i].soundPlayed) {
											drawNodes [i].soundPlayed = true;
											if (profile.isSound) {
												CCAudioEngine.SharedEngine.PlayEffect ("Sound/passepas.wav");
											}
										}
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY,drawNodes[i].PositionX),0);
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY+90,drawNodes[i].PositionX),0);
										generateOverRectangle(drawNodes [i].Tag); 
										drawNodes.Remove (drawNodes [i]);
									} 
								}
								break; 
							} 
							break;
						// Same rules as level 2, but each column is tied to its own segment index,
						// BORDER to BORDER4 from left to right.
						case 3:
							switch ((int)drawNodes [i].PositionX) {
							case 0:
								if (drawNodes [i].Tag == BORDER) {
									if (drawNodes [i].PositionY <= 0 && !drawNodes [i].soundPlayed) {
										drawNodes [i].soundPlayed = true;
										if (profile.isSound) {
											CCAudioEngine.SharedEngine.PlayEffect ("Sound/passe" + numGen.Next (1, 5).ToString () + ".wav");
										}
										score++;
										handleCadreAndspeed ();
									}
									if (drawNodes [i].PositionY <= -240) {
										gameBoard.Children.Remove (drawNodes [i]);
										drawNodes.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
									}
								} else {
									if (drawNodes [i].PositionY <= 0) {
										gameBoard.Children.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
										if (!drawNodes [i].soundPlayed) {
											drawNodes [i].soundPlayed = true;
											if (profile.isSound) {
												CCAudioEngine.SharedEngine.PlayEffect ("Sound/passepas.wav");
											}
										}
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY,drawNodes[i].PositionX),0);
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY + 90,drawNodes[i].PositionX),0);
										generateOverRectangle(drawNodes [i].Tag);
										drawNodes.Remove (drawNodes [i]);
									}
								}
								break;
							case 95:
								if (drawNodes [i].Tag == BORDER2) {
									if (drawNodes [i].PositionY <= 0 && !drawNodes [i].soundPlayed) {
										drawNodes [i].soundPlayed = true;
										if (profile.isSound) {
											CCAudioEngine.SharedEngine.PlayEffect ("Sound/passe" + numGen.Next (1, 5).ToString () + ".wav");
										}
										score++;
										handleCadreAndspeed ();
									}
									if (drawNodes [i].PositionY <= -240) {
										gameBoard.Children.Remove (drawNodes [i]);
										drawNodes.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
									}
								} else {
									if (drawNodes [i].PositionY <= 0) {
										gameBoard.Children.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
										if (!drawNodes [i].soundPlayed) {
											drawNodes [i].soundPlayed = true;
											if (profile.isSound) {
												CCAudioEngine.SharedEngine.PlayEffect ("Sound/passepas.wav");
											}
										}
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY,drawNodes[i].PositionX),0);
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY + 90,drawNodes[i].PositionX),0);
										generateOverRectangle(drawNodes [i].Tag);
										drawNodes.Remove (drawNodes [i]);
									}
								}
								break;
							case 190:
								// Third column: judged against BORDER3.
								if (drawNodes [i].Tag == BORDER3) {
									if (drawNodes [i].PositionY <= 0 && !drawNodes [i].soundPlayed) {
										drawNodes [i].soundPlayed = true;
										if (profile.isSound) {
											CCAudioEngine.SharedEngine.PlayEffect ("Sound/passe" + numGen.Next (1, 5).ToString () + ".wav");
										}
										score++;
										handleCadreAndspeed ();
									}
									if (drawNodes [i].PositionY <= -240) {
										gameBoard.Children.Remove (drawNodes [i]);
										drawNodes.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
									}
								} else {
									if (drawNodes [i].PositionY <= 0) {
										gameBoard.Children.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
										if (!drawNodes [i].soundPlayed) {
											drawNodes [i].soundPlayed = true;
											if (profile.isSound) {
												CCAudioEngine.SharedEngine.PlayEffect ("Sound/passepas.wav");
											}
										}
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY,drawNodes[i].PositionX),0);
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY + 90,drawNodes[i].PositionX),0);
										generateOverRectangle(drawNodes [i].Tag);
										drawNodes.Remove (drawNodes [i]);
									}
								}
								break;
							case 285:
								// Fourth column: judged against BORDER4.
								if (drawNodes [i].Tag == BORDER4) {
									if (drawNodes [i].PositionY <= 0 && !drawNodes [i].soundPlayed) {
										drawNodes [i].soundPlayed = true;
										if (profile.isSound) {
											CCAudioEngine.SharedEngine.PlayEffect ("Sound/passe" + numGen.Next (1, 5).ToString () + ".wav");
										}
										score++;
										handleCadreAndspeed ();
									}
									if (drawNodes [i].PositionY <= -240) {
										gameBoard.Children.Remove (drawNodes [i]);
										drawNodes.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
									}
								} else { 
									if (drawNodes [i].PositionY <= 0) {
										gameBoard.Children.Remove (drawNodes [i]);
										gameBoard.AddChild (generateRectangle (numGen.Next (1, 7), (int)drawNodes [drawNodes.Count - 1].PositionY + 180, numGen.Next (1, 5)));
										if (!drawNodes [i].soundPlayed) {
											drawNodes [i].soundPlayed = true;
											if (profile.isSound) {
												CCAudioEngine.SharedEngine.PlayEffect ("Sound/passepas.wav");
											}
										}
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY,drawNodes[i].PositionX),0);
										particleBoard.AddChild(generateParticle(drawNodes[i].Tag,drawNodes [i].PositionY + 90,drawNodes[i].PositionX),0);
										generateOverRectangle(drawNodes [i].Tag);
										drawNodes.Remove (drawNodes [i]);
									}
								}
								break;
							}

							break;
						}
					} 
				} 
				// Particles move a fixed step per frame, not scaled by seconds. _yvel drops by
				// GRAVITY each frame until the piece falls at TERMINAL_VELOCITY. Pieces are removed
				// once they fall below y -100.
				for (int i = 0; i < particleBoard.Children.Count; i++) {
					// The cast relies on particleBoard holding only pieces made by
					// generateParticle.
					particleBoard.Children [i].PositionY += ((myParticle)particleBoard.Children [i])._yvel;
					particleBoard.Children [i].PositionX += ((myParticle)particleBoard.Children [i])._xvel;
					if (((myParticle)particleBoard.Children[i])._yvel > -TERMINAL_VELOCITY)
						((myParticle)particleBoard.Children[i])._yvel -= GRAVITY;
					if (particleBoard.Children [i].PositionY <= -100)
						particleBoard.RemoveChild (particleBoard.Children [i],true);
				}

			}catch(Exception e){};
		} 
		/// <summary>
		/// Handles only the first touch of the event. Every block whose on-screen box holds that
		/// point is toggled: a block not in its segment's color is repainted in it and will score,
		/// and a block already in it turns gray (tag 7) and will burst. Example: a red segment
		/// (index 5) over a blue block (tag 1); one tap makes it red with tag 5, a second makes it
		/// gray with tag 7, and a third makes it red again.
		/// </summary>
		void OnTouchesEnded(List<CCTouch> touches, CCEvent touchEvent)
		{ 
			// Any exception is caught and dropped, ending the handling of this touch without
			// surfacing.
			try{
			if (touches.Count > 0)
			{
				foreach(myCCDrawNode nt in drawNodes){
					// The world-space bounding box lets the touch location be compared with a
					// block that sits inside the offset gameBoard.
					if (nt.BoundingBoxTransformedToWorld.ContainsPoint (touches [0].Location)) {
						CCColor4B tmpColor ;
						// The column-to-segment mapping here matches Process, so a recolor always
						// targets the color the block will be judged against.
						switch (DIFlevel) {
						case 1:
							tmpColor = colorTab[BORDER-1];
							if (nt.Tag != BORDER) {
								// Repainting draws a new rectangle over the block. Process
								// compares the Tag, not the drawing.
								nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), tmpColor, 2f, CCColor4B.White);
								if (profile.isSound)
									CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
								nt.Tag = BORDER;
							} else {
								nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), CCColor4B.Gray, 1f, CCColor4B.White);
								if (profile.isSound)
									CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
								nt.Tag = 7;
							}
							break;
						case 2:
							switch((int)nt.PositionX){
							case 0:
								tmpColor = colorTab[BORDER-1];
								if (nt.Tag != BORDER) {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), tmpColor, 2f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = BORDER;
								} else {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), CCColor4B.Gray, 1f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = 7;
								}
								break;
							case 95:
								tmpColor = colorTab[BORDER-1];
								if (nt.Tag != BORDER) {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), tmpColor, 2f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = BORDER;
								} else {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), CCColor4B.Gray, 1f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = 7;
								}
								break;
							case 190:
								tmpColor = colorTab[BORDER2-1];
								if (nt.Tag != BORDER2) {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), tmpColor, 2f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = BORDER2;
								} else {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), CCColor4B.Gray, 1f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = 7;
								}
								break;
							case 285:
								tmpColor = colorTab[BORDER2-1];
								if (nt.Tag != BORDER2) {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), tmpColor, 2f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = BORDER2;
								} else { 
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), CCColor4B.Gray, 1f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = 7;
								}
								break;
							}
							break;
						case 3:
							switch((int)nt.PositionX){
							case 0:
								tmpColor = colorTab[BORDER-1];
								if (nt.Tag != BORDER) {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), tmpColor, 2f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = BORDER;
								} else {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), CCColor4B.Gray, 1f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = 7;
								}
								break;
							case 95:
								tmpColor = colorTab[BORDER2-1];
								if (nt.Tag != BORDER2) {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), tmpColor, 2f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = BORDER2;
								} else {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), CCColor4B.Gray, 1f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = 7;
								}
								break;
							case 190:
								tmpColor = colorTab[BORDER3-1];
								if (nt.Tag != BORDER3) {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), tmpColor, 2f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = BORDER3;
								} else {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), CCColor4B.Gray, 1f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = 7;
								}
								break;
							case 285:
								tmpColor = colorTab[BORDER4-1];
								if (nt.Tag != BORDER4) {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), tmpColor, 2f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = BORDER4;
								} else {
									nt.DrawRect (new CCRect (0f, 0f, 95f, 180f), CCColor4B.Gray, 1f, CCColor4B.White);
									if (profile.isSound)
										CCAudioEngine.SharedEngine.PlayEffect ("Sound/" + numGen.Next (1, 6).ToString () + ".wav");
									nt.Tag = 7;
								}
								break;
							}
							break;
						}
					}
				}
			}
		}catch(Exception e){}
		} 
	}
}
