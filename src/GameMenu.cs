/*
 * Runs the game's menus, story pages between levels, level and game summaries, character screen,
 * credits and in-game HUD as one drawable component that reads and changes state on the Game1
 * instance, its sprite manager and the player sprite. Update and Draw both branch on
 * Game1.currentGameState: Update moves menu cursors on fresh key presses, pages through story
 * lines and switches the game state, and Draw renders whatever screen matches that state.
 * Initialize must run first, because it fetches the player and builds every text field, icon, bar
 * and list the other methods index into. The character screen links skill rows, descriptions and
 * feat rows through matchNumber and the player's malignant and benign counters. savePlayer and
 * restorePlayer copy the player's progression in and out of temp fields so a level can be
 * restarted from the state it began with.
 */
namespace Prognosis
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    /// <summary>
    /// Nearly all state lives in fields that Initialize fills once; the public ones are also
    /// reachable from other components, so changing their meaning affects code outside this class.
    /// </summary>
    public class GameMenu : DrawableGameComponent
    {
        private SpriteBatch spriteBatch;
        private SpriteFont scoreFont;
        /// <summary>
        /// Whole-number copy of player health, refreshed every Update and passed to healthBar.Draw;
        /// raised to 1 when health is strictly between 0 and 1 so a living player never shows a
        /// zero value.
        /// </summary>
        private int healthVal;

        /// <summary>
        /// Player energy truncated to an int each Update and handed to energyBar.Draw.
        /// </summary>
        private int energyVal;
        public SpriteFont mainFont;
        private SpriteFont titleFont;
        private SpriteFont messageFont;
        /// <summary>
        /// Copied from Game1 at the top of every Update; the pause-to-main-menu path uses it to
        /// pick which music cue to stop.
        /// </summary>
        private int currentLevel = 1;
        /// <summary>
        /// One-shot flag: set when the player leaves the end-of-game summary, consumed by the
        /// GoodbyeScreen branch, which plays the end cue once and clears it.
        /// </summary>
        private bool playEndSong = false;
        /// <summary>
        /// Verdict text built in the EndOfGame branch by comparing the player's malignant and
        /// benign counters.
        /// </summary>
        private string prognosis;
        public UserControlledSprite player;
        /// <summary>
        /// Frames waited before the next tutorial hint; manageTutorial raises it toward tutTime.
        /// Initialize and bigReset start it at 200, so the first hint waits 300 - 200 = 100 frames,
        /// while Draw resets it to 0 after each hint, so later hints wait the full 300.
        /// </summary>
        public int tutCounter = 0;
        /// <summary>
        /// Counts Draw calls spent on the current hint; when it reaches tutTime the hint is dropped
        /// from the queue.
        /// </summary>
        public int drawTutCount = 0;
        /// <summary>
        /// Set by manageTutorial once the wait is over; Draw shows the front hint only while it is
        /// true.
        /// </summary>
        public bool drawTut = false;
        /// <summary>
        /// Used both as the wait before a hint and as how long a hint stays on screen, in frames.
        /// </summary>
        private int tutTime = 300;
        /// <summary>
        /// While true, every Update calls savePlayer. The BeginLevel branches set it and clear it
        /// when the level starts, so the snapshot holds the player's stats as they stood when play
        /// began.
        /// </summary>
        public bool timeToSave = false;
        private TextField tut0;
        private TextField tut1;
        private TextField tut2;
        private TextField tut3;
        private TextField tut4;
        private TextField tut5;
        private TextField tut6;
        private TextField tut7;
        /// <summary>
        /// Only its Y is read, as the starting Y of the tick markers before they are moved beside a
        /// button.
        /// </summary>
        Vector2 gameArea = new Vector2(800, 550);
        /// <summary>
        /// Filled in the EndOfLevel branch and drawn at the end of Draw whenever the sprite manager
        /// reports the current level's boss as dead.
        /// </summary>
        public TextField levelEndMessage;

        public List<TextField> weaponList = new List<TextField>();
        public List<TextField> powerList = new List<TextField>();
        /// <summary>
        /// Every element here is updated in Update and drawn by drawInterface; nothing in this
        /// class adds to it.
        /// </summary>
        public List<IntElement> interfaceList = new List<IntElement>();
        /// <summary>
        /// Image buttons for the start screen; the one whose active flag is set decides where
        /// manageMainMenu puts the tick markers.
        /// </summary>
        public List<IntElement> mainMenuList = new List<IntElement>();
        /// <summary>
        /// Continue and Quit to Main Menu; exactly one should have isSelected set, since nextItem
        /// and previousItem only move an existing selection.
        /// </summary>
        public List<TextField> gameOverMenuList = new List<TextField>();
        /// <summary>
        /// One description per skill, paired with its row by matchNumber 1 to 6; DrawCharScreen
        /// draws only the entries whose online flag matchDescriptions has set.
        /// </summary>
        public List<TextField> descriptionList = new List<TextField>();
        public List<TextField> featList = new List<TextField>();
        /// <summary>
        /// List order is the cursor order on the character screen, because nextItem and
        /// previousItem move the selection by index.
        /// </summary>
        public List<TextField> skillList = new List<TextField>();
        public List<TextField> headerList = new List<TextField>();
        public List<TextField> creditsList = new List<TextField>();


        /// <summary>
        /// Queue of tutorial hints: Draw shows element 0 and removes it when its time is up, so
        /// order here is the order players see them.
        /// </summary>
        List<TextField> tutorialList = new List<TextField>();

        /// <summary>
        /// Start-screen backdrop pieces; the two scroll strips move left and are leapfrogged past
        /// each other in the Start branch of Update to look endless.
        /// </summary>
        public BackGround2 menuUltra;
        public BackGround2 menuScroll1;
        public BackGround2 menuScroll2;
        /// <summary>
        /// Music for level 1; trackCue2 is reused for levels 2 and 3, which is why the pause path
        /// stops trackCue2 on both of those levels.
        /// </summary>
        public  Cue trackCue;
        public Cue trackCue2;

        /// <summary>
        /// Guards the BeginLevel2 and BeginLevel3 branches so the message list is built once per
        /// visit rather than every frame; it is set back to true when the last line has been read.
        /// </summary>
        public bool setMessage = true;

        private TextField weapons;
        private TextField powers;
        private TextField boneBullets;
        private TextField bloodRay;
        private TextField poisonTeeth;
        private TextField shield;
        private TextField speed;
        private TextField regeneration;
        private TextField skills;
        private TextField feats;
        private TextField mFeat1;
        private TextField mFeat2;
        private TextField mFeat3;

        private TextField bFeat1;
        private TextField bFeat2;
	    private TextField bFeat3;

        private TextField malignantHeader;
        private TextField benignHeader;
        private TextField boneBulletDesc;
        private TextField poisonTeethDesc;
        private TextField bloodRayDesc;
        private TextField shieldDesc;
        private TextField speedDesc;
        private TextField regenDesc;
        private string boneBulletTextL1;
        private string boneBulletTextL2;
        private string boneBulletTextL3;

        private string poisonTextL1;
        private string poisonTextL2;
        private string poisonTextL3;

        private string rayTextL1;
        private string rayTextL2;
        private string rayTextL3;

        private string shieldL1;
        private string shieldL2;
        private string shieldL3;

        private string speedL1;
        private string speedL2;
        private string speedL3;

        private string regenL1;
        private string regenL2;
        private string regenL3;
        private IntElement playBut;
        private IntElement instBut;
        private IntElement quitBut;
        private IntElement tick1;
        private IntElement tick2;
        private TextField pauseMain;
        private TextField pauseCont;
        private TextField pressSpace;
        private TextField _title;
        private TextField _playBut;
        private TextField _instBut;
        private TextField _quitBut;
        private BackGround2 infoScreen2;
        private TextField continueBut;
        private TextField mainMenuBut;

        /// <summary>
        /// The temp fields are the snapshot savePlayer writes and restorePlayer reads back; they
        /// hold progression values only, not position or current health.
        /// </summary>
        public float tempXp = 0;
        public int tempLevel;
        public float tempNextLevelat;

        public int tempBulletLevel;
        public int tempBloodRayLevel;
        public int tempPoisonLevel;
        public int tempShieldLevel;
        public int tempSpeedLevel;
        public int tempRegenLevel;
        public int tempMalignant;
        public int tempBenign;
        public float tempDamMod;
        public float tempEnergyDrain;
        public float tempEnergyRegen;
        public float tempMaxHealth;
        public float tempMaxEnergy;
        public int tempSkillPoints = 0;

        private IntElement interfaceBg;
        private IntElement interfaceBg2;
        private IntElement interfaceBg3;
        private TextField instruct;
        private IntElement regenIcon;
        private IntElement shieldIcon;
        private IntElement speedIcon;
        private IntElement bloodIcon;
        private IntElement toxicIcon;
        private TextField stageMessage;
        private TextField endGameMessage;
        private string begin1a;
        private string begin1b;
        private string begin1c;
        private string begin1d;

        private string L2malignanta;
        private string L2malignantb;
        private string L2malignantc;

        private string L3malignanta;
        private string L3malignantb;
        private string L3malignantc;

        private string L2benigna;
        private string L2benignb;
        private string L2benignc;

        private string L3benigna;
        private string L3benignb;
        private string L3benignc;

        private string L2preMalignanta;
        private string L2preMalignantb;
        private string L2preMalignantc;

        private string L3preMalignanta;
        private string L3preMalignantb;
        private string L3preMalignantc;
        /// <summary>
        /// Story lines shown one at a time: stageMessage displays element 0 and each fresh Space
        /// press removes it, so the list empties as the player reads.
        /// </summary>
        private List<string> messageList = new List<string>();
        private BackGround2 messBack;
        private InterfaceBar healthBar;
        private InterfaceBar energyBar;
        private InterfaceBar2 xpBar;
        private TextField descBar;
        private TextField levelPrompt;
        /// <summary>
        /// Key-edge tracking: a key counts as pressed only when newState has it down and oldState,
        /// last frame's state, does not, so holding a key triggers an action once.
        /// </summary>
        private KeyboardState oldState;
        private KeyboardState newState;
        /// <summary>
        /// One icon per malignant or benign point, created by addMalignantPoint and addBenignPoint
        /// and laid out in rows when the character screen is drawn.
        /// </summary>
        private List<IntElement> malignancy = new List<IntElement>();
        private List<IntElement> benignity = new List<IntElement>();
        public AutomatedSprite endingChar;
        public AutomatedSprite endingScene;

        private List<IntElement> skillIconList = new List<IntElement>();
        /// <summary>
        /// Frames since the start screen appeared: the title shows from 50 and the menu shows and
        /// accepts input from 150, where the count is held. The BeginLevel branches reset it to 0.
        /// </summary>
        private int introCounter = 0;
        /// <summary>
        /// Holds only the Continue item, so Up and Down on the pause screen have nowhere to move.
        /// </summary>
        private List<TextField> pauseMenuList = new List<TextField>();
        /// <summary>
        /// Text menu PLAY, CONTROLS, QUIT; this is the list the start screen navigates and draws.
        /// </summary>
        private List<TextField> mainMenuList2 = new List<TextField>();
        private TextField cr_main;
        private TextField cr_main2;
        private TextField cr_castTitle;
        private TextField cr_cast;
        private TextField cr_endMessage;
        private TextField cr_thanksTitle;
        private TextField cr_thanks;
        /// <summary>
        /// Only passes the game to the base; content loading and all setup wait for Initialize.
        /// </summary>
        public GameMenu(Game game)
            : base(game)
        {
        }
        /// <summary>
        /// Refills the tutorial queue and the opening story lines from the TextField and string
        /// objects Initialize created, so it must not run before Initialize; it also puts the
        /// tutorial timer back to its first-hint value.
        /// </summary>
        public void bigReset()
        {

                // A new list rather than a cleared one, because Draw has consumed the old queue
                // with RemoveAt; adding all eight back lets the tutorial play again from the first
                // hint.
                tutorialList = new List<TextField>();

                tutorialList.Add(tut0);
                tutorialList.Add(tut1);
                tutorialList.Add(tut2);
                tutorialList.Add(tut3);
                tutorialList.Add(tut4);
                tutorialList.Add(tut5);
                tutorialList.Add(tut6);
                tutorialList.Add(tut7);

                // The opening lines are needed again because the BeginLevel branch removed them
                // one by one as the player read them.
                messageList = new List<string>();

                messageList.Add(begin1a);
                messageList.Add(begin1b);
                messageList.Add(begin1c);
                messageList.Add(begin1d);

                // Same starting value as in Initialize: the first hint waits 100 frames instead of
                // 300.
                tutCounter = 200;
                drawTutCount = 0;
                drawTut = false;

        }

        /// <summary>
        /// Order matters here: the player is fetched before the skill rows that read its levels,
        /// and playBut is placed before the tick markers that read its position. base.Initialize is
        /// called last.
        /// </summary>
        public override void Initialize()
        {
            // The ending-screen character and scene are updated and drawn only in the
            // GoodbyeScreen state.
            endingChar = new AutomatedSprite(Game.Content.Load<Texture2D>("images\\other\\o10"), new Vector2(450, 200),
            new Point(110, 124), 0, new Point(0, 0),
            new Point(4, 1), new Vector2(0, 0), 60, "hitSound", 0, 0);

            endingScene = new AutomatedSprite(Game.Content.Load<Texture2D>("images\\other\\o11"), new Vector2(100, 150),
            new Point(600, 300), 0, new Point(0, 0),
            new Point(1, 1), new Vector2(0, 0), 60, "hitSound", 0, 0);
            // First cue fetched from the sound bank; the BeginLevel branch replaces it with a new
            // level-1 music cue before playing.
            trackCue = ((Game1)Game).soundBank.GetCue("fleshLevel1Song");
            // Seeds newState so the first Update has a keyboard state to copy into oldState.
            newState = Keyboard.GetState();
            // The player reference is needed from here on: the tick markers and the six skill rows
            // below read its width and skill levels.
            player = ((Game1)Game).GetPlayer();    
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            scoreFont = Game.Content.Load<SpriteFont>("fonts\\score");
            mainFont = Game.Content.Load<SpriteFont>("fonts\\MainFont");
            titleFont = Game.Content.Load<SpriteFont>("fonts\\titleFont");
            messageFont = Game.Content.Load<SpriteFont>("fonts\\messageFont");
            
            playBut = new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i8"), new Vector2(150, 130),
            new Point(220, 65), 0, new Point(0, 0),
            new Point(1, 1), new Vector2(0, 0), "hitSound", 0, 0);
            // Centers the button on an 800-pixel-wide screen: X = (800 - width) / 2, so a
            // 220-pixel-wide button lands at X = 290.
            playBut.position = new Vector2((800 - playBut.GetWidth) / 2, 250);
            // Marks Play as the starting item, which manageMainMenu reads when placing the tick
            // markers.
            playBut.active = true;

            instBut = new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i9"), new Vector2(50, 230),
            new Point(655, 65), 0, new Point(0, 0),
            new Point(1, 1), new Vector2(0, 0), "hitSound", 0, 0);
            instBut.position = new Vector2((800 - instBut.GetWidth) / 2, 350);

            quitBut = new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i10"), new Vector2(50, 330),
            new Point(220, 65), 0, new Point(0, 0),
            new Point(1, 1), new Vector2(0, 0), "hitSound", 0, 0);
            quitBut.position = new Vector2((800 - quitBut.GetWidth) / 2, 450);

            // List order Play, Controls, Quit is the order previousItem and nextItem step through.
            mainMenuList.Add(playBut);
            mainMenuList.Add(instBut);
            mainMenuList.Add(quitBut);

            menuUltra = new BackGround2(Game.Content.Load<Texture2D>("images\\interface\\i6"), "enemyHit",
            new Vector2(400, 200), new Point(200, 200), 0, new Point(0, 0),
            new Point(1, 1), new Vector2(0, 0), 60, "hitSound", 0, 0);
           
            menuUltra.dynamic = true;


            // Both strips move left by one pixel per update; the second starts 150 pixels to the
            // right (425 + 150 = 575), directly after the first, so together they cover the strip
            // while scrolling.
            menuScroll1 = new BackGround2(Game.Content.Load<Texture2D>("images\\interface\\i5"), "enemyHit",
            new Vector2(425, 225), new Point(150, 150), 0, new Point(0, 0),
            new Point(1, 1), new Vector2(-1, 0), 60, "hitSound", 0, 0);

            menuScroll1.dynamic = true;


        menuScroll2 = new BackGround2(Game.Content.Load<Texture2D>("images\\interface\\i5"), "enemyHit",
        new Vector2(575, 225), new Point(150, 150), 0, new Point(0, 0),
        new Point(1, 1), new Vector2(-1, 0), 60, "hitSound", 0, 0);

           menuScroll2.dynamic = true;


            // The starting position is a placeholder; the next assignment and later manageMainMenu
            // overwrite it.
            tick1 = new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i7"), 
                new Vector2(350, gameArea.Y),
                new Point(35, 15), 0, new Point(0, 0),
                new Point(1, 1), new Vector2(0, 0), "hitSound", 0, 0);

            // Places the left marker 50 pixels left of the Play button and 25 pixels below its
            // top.
            tick1.position = new Vector2(playBut.GetPositionX - 50, playBut.GetPositionY + 25);

            tick2 = new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i7"), new Vector2(350, gameArea.Y),
                new Point(35, 15), 0, new Point(0, 0),
                new Point(1, 1), new Vector2(0, 0), "hitSound", 0, 0);
            // The right marker's starting X uses the player's width; manageMainMenu recomputes
            // both markers from the active button's own width once the start screen is updated.
            tick2.position = new Vector2(playBut.GetPositionX + player.GetWidth + 50, playBut.GetPositionY + 25);

            // All five skill icons share one sheet; the Point given fifth picks the column per
            // skill (regen 0, shield 1, speed 2, toxic 3, blood 4), and handleSkillIcons flips the
            // row between 0 and 1 to show on or off.
            regenIcon = new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i4"), new Vector2(2, 315),
                new Point(30, 30), 0, new Point(0, 0),
                new Point(5, 2), new Vector2(0, 0), "hitSound", 0, 0);

            shieldIcon = new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i4"), new Vector2(2, 275),
                new Point(30, 30), 0, new Point(1, 0),
                new Point(5, 2), new Vector2(0, 0), "hitSound", 0, 0);

            speedIcon = new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i4"), new Vector2(2, 355),
                new Point(30, 30), 0, new Point(2, 0),
                new Point(5, 2), new Vector2(0, 0), "hitSound", 0, 0);

            bloodIcon = new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i4"), new Vector2(2, 195),
                new Point(30, 30), 0, new Point(4, 0),
                new Point(5, 2), new Vector2(0, 0), "hitSound", 0, 0);

            toxicIcon = new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i4"), new Vector2(2, 235),
                new Point(30, 30), 0, new Point(3, 0),
                new Point(5, 2), new Vector2(0, 0), "hitSound", 0, 0);

            // Draw goes through this list in the HUD states, so every icon here is drawn.
            skillIconList.Add(regenIcon);
            skillIconList.Add(shieldIcon);
            skillIconList.Add(speedIcon);
            skillIconList.Add(bloodIcon);
            skillIconList.Add(toxicIcon);


            // The health and energy bars receive healthVal and energyVal in Draw each frame; the
            // XP bar receives player.xpForBar.
            healthBar = new InterfaceBar(Game.Content.Load<Texture2D>("images\\interface\\i1"), "health",
  	          new Vector2(25, 185),	new Point(15,150),0, new Point(0, 0),	new Point(1, 1),
  	          new Vector2(0, 0),null,0,0,3.14f);

            energyBar = new InterfaceBar(Game.Content.Load<Texture2D>("images\\interface\\i2"), "energy",
  	          new Vector2(10, 400),	new Point(15,150),0, new Point(0, 0),	new Point(1, 1),
  	          new Vector2(0, 0),null,0,0,0);

            xpBar = new InterfaceBar2(Game.Content.Load<Texture2D>("images\\interface\\i3"), "energy",
  	          new Vector2(48, 580),	new Point(730,10),0, new Point(0, 0),	new Point(1, 1),
  	          new Vector2(0, 0), null, 0, 0);

            // Opening story shown on the first BeginLevel screen; the same four strings are queued
            // again by bigReset.
            begin1a="'THIS LUMP MUST BE THE CAUSE OF YOUR DISCOMFORT.";
            begin1b="IT'S PROBABLY NOTHING TO BE WORRIED ABOUT.";
            begin1c="BUT WE SHOULD HAVE A LOOK ANYWAY.";
            begin1d="JUST TO BE SAFE.'";
  	
            messageList.Add(begin1a);
            messageList.Add(begin1b);
            messageList.Add(begin1c);
            messageList.Add(begin1d);
  	

            // The level 2 and level 3 texts come in three sets each; the BeginLevel2 and
            // BeginLevel3 branches choose malignant, benign or preMalignant lines by comparing the
            // player's malignant and benign counters. The embedded \n splits long lines for the
            // message box.
            L2malignanta="'FROM WHAT I HAVE GATHERED, THERE ARE SIGNS\nOF AGGRESSIVE BEHAVIOUR.";
            L2malignantb="A SMALL DOSE OF RADIATION THERAPY SHALL BE \nNECESSARY.";
            L2malignantc="SURGICAL OPERATION WILL NOT BE AN OPTION,\nDUE TO THE TUMORS DELICATE LOCATION.'";
  	

            L3malignanta="'I AM AFRAID THINGS HAVE TAKEN A GRIM TURN.";
            L3malignantb="WE WILL START A MORE VIGOROUS RADIATION THERAPY.";
            L3malignantc="DON'T GIVE UP HOPE.'";
  	

            L2benigna="'I CAN'T EXACTLY TELL ITS NATURE. BUT THERE IS\nNO REASON TO EXPECT MALIGNANCY JUST YET.";
            L2benignb="I WILL NEED TO RUN SOME MORE TESTS.";
            L2benignc="MEANWHILE, IT WOULD BE MORE CONVENIENT FOR YOU\nTO STAY HERE A COUPLE OF DAYS.'";
  	

            L3benigna="'I KNOW YOU FEEL LIKE SOMETHING IS WRONG.";
            L3benignb="BUT IT'S VERY LIKELY THAT THE LUMP HAS\nA BENIGN NATURE.";
            L3benignc="REMEMBER, ANXIETY IS YOUR ENEMY.'";
  	

            L2preMalignanta="'AFTER THE BIOPSY, WE WILL HAVE A CLEARER PICTURE.";
            L2preMalignantb="IT'S PROBABLE THAT THIS MAY TURN OUT TO BE\nA DANGEROUS GROWTH.";
            L2preMalignantc="WE WILL CONTINUE TO MONITOR THE PROGRESS.'";
  	

            L3preMalignanta="'THE BIOPSY IS INCONCLUSIVE.";
            L3preMalignantb="A SURGICAL OPERATION MAY BE OUR BEST\nOPTION TO PREVENT ANY SERIOUS FUTURE PREDICAMENT.";
            L3preMalignantc="YOU SHOULD WASTE NO TIME TO DECIDE.'";

            // Controls text shown while the game is in the Instructions state.
            instruct = new TextField("CURSOR KEYS - MOVE\nE - BLOOD BULLETS\nW - TOXIC TISSUE\nQ - BLOOD RAY\nD - PLASMA SHIELD\nS - SPEED\nA - REGENERATION\nTAB - INFO SCREEN\nSPACE - CONFIRM",
                new Vector2(250, 150), mainFont);
            instruct.isHeadline = true;

            // Three HUD frame pieces: a top strip, a full-screen overlay and a bottom strip at Y
            // 550. Draw puts them before the bars and icons so those appear on top.
            interfaceBg = new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i12"), new Vector2(0, 0),
            new Point(800, 30), 0, new Point(0,0),
            new Point(1, 1), new Vector2(0,0), "none", 0, 0);

            interfaceBg2 = new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i14"), new Vector2(0, 0),
            new Point(800, 600), 0, new Point(0,0),
            new Point(1, 1), new Vector2(0,0), "none", 0, 0);

            interfaceBg3 = new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i13"), new Vector2(0, 550),
            new Point(800, 50), 0, new Point(0,0),
            new Point(1, 1), new Vector2(0,0), "none", 0, 0);

            // Box behind the story text; it sits at Y 450 and stageMessage at Y 465 so the text
            // falls inside it.
            messBack = new BackGround2(Game.Content.Load<Texture2D>("images\\interface\\i15"), " ",
            new Vector2(75, 450), new Point(650, 80), 0, new Point(0, 0),
            new Point(1, 1), new Vector2(0, 0), "none", 0, 0);
            messBack.noiseStrength = 0.7f;

            // Its text is reassigned each frame from messageList[0] in the BeginLevel branches.
            stageMessage = new TextField("", new Vector2(75, 465), messageFont);
            stageMessage.isHeadline = true;

            // Drawn in the HUD states whenever the player has unspent skill points.
            levelPrompt = new TextField("PRESS TAB TO LEVEL UP", new Vector2(270, 50), messageFont);

            // Backdrop for the story pages, updated and drawn only in the three BeginLevel states.
            infoScreen2 = new BackGround2(Game.Content.Load<Texture2D>("images/interface\\i11"), " ",
            new Vector2(50, 25), new Point(700, 530), 0, new Point(0, 0),
            new Point(1, 1), new Vector2(0, 0), "none", 0, 0);
            infoScreen2.noiseStrength = 1.0f;
            infoScreen2.dynamic = true;
            messBack.noiseStrength = 0.7f;



            weapons = new TextField("MALIGNANT",
                new Vector2(150, 150),
                scoreFont);
            weapons.isSelected = true;
            weapons.menuSelected = true;
            weapons.isHeadline = true;

            powers = new TextField("BENIGN", new Vector2(530, 150), scoreFont);
            powers.isHeadline = true;
            descBar = new TextField("", new Vector2(100, 400), scoreFont);

            skills = new TextField("Skills", new Vector2(100, 50), scoreFont);
            skills.isCategory = true;
            feats = new TextField("Feats", new Vector2(500, 50), scoreFont);
            feats.isCategory = true;


             // Each skill has three description texts; descLevels picks L1, L2 or L3 from the
             // skill's current level, and the third says the maximum is reached since assignSkills
             // stops at level 3.
             boneBulletTextL1 = "BLOOD BULLETS:\nShoot bullets of blood.\nNext Level:\n   Increased damage\n   Increased Fire Rate";
             boneBulletTextL2 = "BLOOD BULLETS:\nShoot bullets of blood.\nNext Level:\n   Increased damage\n   Increased Fire Rate";
            boneBulletTextL3 = "BLOOD BULLETS:\nShoot bullets of blood.\nMaximum Reached";
  	

             poisonTextL1 = "TOXIC TISSUE:\nShoot toxic tissue that\ndeal sustained damage.\nNext Level:\n   Multiple Projectiles\n   Increased Damage";
            poisonTextL2 = "TOXIC TISSUE:\nShoot toxic tissue that\ndeal sustained damage.\nNext Level:\n   Increased Damage (Sustained)";
            poisonTextL3 = "TOXIC TISSUE:\nShoot toxic tissue that\ndeal sustained damage.\nMaximum Reached";
    	

             rayTextL1 = "BLOOD RAY:\nDischarge a powerful ray of\nblood. Drains your health.\nNext Level:\n   Increased Damage\n   Reduced Health Drain";
             rayTextL2 = "BLOOD RAY:\nDischarge a powerful ray of\nblood. Drains your health.\nNext Level:\n   Increased Damage\n   Reduced Health Drain";
             rayTextL3 = "BLOOD RAY:\nDischarge a powerful ray of\nblood. Drains your health.\nMaximum Reached";

             shieldL1 = "SHIELD:\nTemporarily develop a plasma \nshield. Deals damage to enemies.\nNext Level:\n   Increased Damage\n   Reduced Energy Consumption";
             shieldL2 = "SHIELD:\nTemporarily develop a plasma \nshield. Deals damage to enemies.\nNext Level:\n   Increased Damage\n   Reduced Energy Consumption";
             shieldL3 = "SHIELD:\nTemporarily develop a plasma \nshield. Deals damage to enemies.\nMaximum Reached";

             speedL1 = "SPEED:\nMove faster to evade your enemies.\nNext Level:\n   Increased Movement Speed\n   Reduced Energy Consumption";
             speedL2 = "SPEED:\nMove faster to evade your enemies.\nNext Level:\n   No Energy Consumption";
             speedL3 = "SPEED:\nMove faster to evade your enemies.\nMaximum Reached";


             regenL1 = "REGENERATION:\nRecover your health.\nNext Level:\n   +25% Regeneration Rate\n   Reduced Energy Consumption";
             regenL2 = "REGENERATION:\nRecover your health.\nNext Level:\n   +50% Regeneration Rate\n   Reduced Energy Consumption";
             regenL3 = "REGENERATION:\nRecover your health.\nMaximum Reached";


            // All six descriptions share one position; matchDescriptions turns on only the one for
            // the selected skill, so they never overlap on screen.
            boneBulletDesc = new TextField(boneBulletTextL1, new Vector2(100, 300), scoreFont);
            bloodRayDesc = new TextField(rayTextL1, new Vector2(100, 300), scoreFont);
            poisonTeethDesc = new TextField(poisonTextL1, new Vector2(100, 300), scoreFont);
            shieldDesc = new TextField(shieldL1, new Vector2(100, 300), scoreFont);
            speedDesc = new TextField(speedL1, new Vector2(100, 300), scoreFont);
            regenDesc = new TextField(regenL1, new Vector2(100, 300), scoreFont);
            // matchNumber is the key that pairs each description with its skill row below.
            boneBulletDesc.matchNumber = 1;
            bloodRayDesc.matchNumber = 2;
            poisonTeethDesc.matchNumber = 3;
            shieldDesc.matchNumber = 4;
            speedDesc.matchNumber = 5;
            regenDesc.matchNumber = 6;

            descriptionList.Add(boneBulletDesc);
            descriptionList.Add(bloodRayDesc);
            descriptionList.Add(poisonTeethDesc);
            descriptionList.Add(shieldDesc);
            descriptionList.Add(speedDesc);
            descriptionList.Add(regenDesc);

            // The fourth argument seeds each row's value with the player's current level; Update
            // overwrites those values every frame. The type tag M or B decides which header the
            // character screen highlights, while assignSkills picks the counter to raise by which
            // row is selected.
            boneBullets = new TextField("(E) Blood Bullets", new Vector2(100, 100), scoreFont, player.bulletsLevel);
            boneBullets.matchNumber = 1;
            boneBullets.type = "M";
            bloodRay = new TextField("(Q) Blood Ray", new Vector2(100, 125), scoreFont, player.bloodRayLevel);
            bloodRay.matchNumber = 2;
            bloodRay.type = "M";
            poisonTeeth = new TextField("(W) Toxic Tissue", new Vector2(100, 150), scoreFont, player.poisonTeethLevel);
            poisonTeeth.matchNumber = 3;
            poisonTeeth.type = "M";
            shield = new TextField("(D) Shield", new Vector2(100, 175), scoreFont, player.shieldLevel);
            shield.matchNumber = 4;
            shield.type = "B";
            speed = new TextField("(S) Speed", new Vector2(100, 200), scoreFont, player.speedLevel);
            speed.matchNumber = 5;
            speed.type = "B";
            regeneration = new TextField("(A) Regeneration", new Vector2(100, 225), scoreFont, player.regenLevel);
            regeneration.matchNumber = 6;
            regeneration.type = "B";
            // Blood Bullets starts selected; the cursor helpers only move an existing selection,
            // so one row must begin selected.
            boneBullets.isSelected = true;

            skillList.Add(boneBullets);
            skillList.Add(bloodRay);
            skillList.Add(poisonTeeth);
            skillList.Add(shield);
            skillList.Add(speed);
            skillList.Add(regeneration);

            // Header list grows to four entries: the skills and feats labels here, then the benign
            // and malignant headers further down.
            headerList.Add(skills);
            headerList.Add(feats);

            // Game-over choices; Continue starts selected.
            continueBut = new TextField("Continue", new Vector2(260, 200), mainFont);
            mainMenuBut = new TextField("Quit to Main Menu", new Vector2(260, 250), mainFont);
            continueBut.isMenuItem = true;
            mainMenuBut.isMenuItem = true;
            continueBut.isSelected = true;

            gameOverMenuList = new List<TextField>();
            gameOverMenuList.Add(continueBut);
            gameOverMenuList.Add(mainMenuBut);

            // Only pauseCont joins pauseMenuList; pauseMain is the headline and is drawn
            // separately.
            pauseCont = new TextField("Continue",
                new Vector2(300, 200),
                mainFont);
            pauseMain = new TextField("GAME PAUSED",
                new Vector2(300, 100),
                mainFont);
            // Shown on the character screen, white when skill points remain and gray when none do.
            pressSpace = new TextField("Press SPACE to assign skill points", new Vector2(230, 530), scoreFont);
            pressSpace.isPlainText = true;
            pauseCont.isMenuItem = true;
            pauseCont.isSelected = true;
            pauseMain.isHeadline = true;
            pauseMain.isMenuItem = false;
            pauseMenuList.Add(pauseCont);

             // The main-menu labels use hand-picked X values near screen center rather than the
             // centering formula used for the image buttons.
             _quitBut = new TextField("QUIT", new Vector2(353, 350), mainFont);
             _playBut = new TextField("PLAY", new Vector2(350, 250), mainFont);
             _instBut = new TextField("CONTROLS", new Vector2(317, 300), mainFont);
            _quitBut.isMenuItem = true;
            _playBut.isMenuItem = true;
            _instBut.isMenuItem = true;
            _playBut.isSelected = true;

            mainMenuList2.Add(_playBut);
            mainMenuList2.Add(_instBut);
            mainMenuList2.Add(_quitBut);

            // Its text is rebuilt every frame in the EndOfGame branch from the end score and the
            // prognosis.
            endGameMessage = new TextField("", new Vector2(100, 100), mainFont);
            endGameMessage.isHeadline = true;
            _title = new TextField("PROGNOSIS", new Vector2(130, 50), titleFont);
            _title.color = Color.Red;


            // Category headers above the two feat groups; Update sets categorySelect on one of
            // them to match the type of the selected skill row.
            benignHeader = new TextField("BENIGN", new Vector2(500, 275), scoreFont);
            malignantHeader = new TextField("MALIGNANT", new Vector2(500, 75), scoreFont);
            benignHeader.isCategory = true;
            malignantHeader.isCategory = true;
            headerList.Add(benignHeader);
            headerList.Add(malignantHeader);

            // Malignant feats unlock one per malignant point and benign feats one per benign
            // point, as manageFeats decides from the player's counters.
            mFeat1 = new TextField("1. DURABLE:\n   +50 to Health",
                 new Vector2(450, 100), scoreFont);
            mFeat2 = new TextField("2. AGGRESSIVE:\n    +25% Damage",
                 new Vector2(450, 150), scoreFont);
            mFeat3 = new TextField("3. IMMORTAL:\n    Constant Regeneration",
                 new Vector2(450, 200), scoreFont);

            bFeat1 = new TextField("1. RESOURCEFUL:\n   +50 to Energy",
                 new Vector2(450, 300), scoreFont);
            bFeat2 = new TextField("2. VIGOROUS:\n   +50% Energy Regeneration",
                 new Vector2(450, 350), scoreFont);
            bFeat3 = new TextField("3. DEFENSE MASTER:\n  -50% Energy Consumption",
                 new Vector2(450, 400), scoreFont);

            mFeat1.isFeat = true;
            mFeat2.isFeat = true;
            mFeat3.isFeat = true;
            bFeat1.isFeat = true;
            bFeat2.isFeat = true;
            bFeat3.isFeat = true;

            featList.Add(mFeat1);
            featList.Add(mFeat2);
            featList.Add(mFeat3);
            featList.Add(bFeat1);
            featList.Add(bFeat2);
            featList.Add(bFeat3);

            // The fields are created out of order, but the Add calls below put tut0 first, so the
            // movement hint is shown before the info-screen hint.
            tut1 = new TextField("TAB - Info Screen",
                new Vector2(280, 50), messageFont);

            tut0 = new TextField("CURSOR KEYS - Move",
                new Vector2(280, 50), messageFont);

            tut2 = new TextField("E - Toggle Blood Bullets",
                new Vector2(260, 50), messageFont);

            tut3 = new TextField("W - Toggle Toxic Tissue",
                new Vector2(265, 50), messageFont);

            tut4 = new TextField("Q - Blood Ray",
                new Vector2(290, 50), messageFont);

            tut5 = new TextField("A - Toggle Regeneration",
                new Vector2(260, 50), messageFont);

            tut6 = new TextField("S - Toggle Speed",
                new Vector2(285, 50), messageFont);

            tut7 = new TextField("D - Toggle Shield",
                new Vector2(285, 50), messageFont);

            tut0.isTutorial = true;
            tut1.isTutorial = true;
            tut2.isTutorial = true;
            tut3.isTutorial = true;
            tut4.isTutorial = true;
            tut5.isTutorial = true;
            tut6.isTutorial = true;
            tut7.isTutorial = true;

            // Queue order is display order; Draw always shows and removes element 0.
            tutorialList.Add(tut0);
            tutorialList.Add(tut1);
            tutorialList.Add(tut2);
            tutorialList.Add(tut3);
            tutorialList.Add(tut4);
            tutorialList.Add(tut5);
            tutorialList.Add(tut6);
            tutorialList.Add(tut7);

            // Same starting delay bigReset uses: the first hint appears after 100 frames.
            tutCounter = 200;
            drawTutCount = 0;

            levelEndMessage = new TextField("", new Vector2(250, 100), messageFont);
            levelEndMessage.isHeadline = true;

            // Credits start below the 600-pixel screen (Y 700 to 1900) and the GoodbyeScreen
            // branch moves every entry up half a pixel per frame.
            cr_main = new TextField("PROGNOSIS", new Vector2(70, 700), messageFont);
            cr_main.isPlainText = true;

            cr_main2 = new TextField("a game by dradera", new Vector2(70, 750), messageFont);
            cr_main2.isPlainText = true;

            cr_castTitle = new TextField("CAST", new Vector2(70, 900), scoreFont);
            cr_castTitle.isPlainText = true;

            cr_cast = new TextField("lump\nworms\nseeker b(l)ob\npiercing squid\nspitter\nunborn\nbonehead\nflesh mound\nthe screamer\ncellular nightmare\nthe heart\nteeth spawner\nthe mother\n", new Vector2(70, 930), scoreFont);
            cr_cast.isPlainText = true;

            cr_thanksTitle = new TextField("SPECIAL THANKS TO", new Vector2(70, 1400), scoreFont);
            cr_thanksTitle.isPlainText = true;

            cr_thanks = new TextField("www.artvault.example   for bullet and explosion gfx\nvoran  for sharing his deep programming wisdom\n       and beta testing\njapanese culture  for lyrics of 'YUMEMIRU' (anonymous haiku)\nAND...", new Vector2(70, 1430), scoreFont);
            cr_thanks.isPlainText = true;

            cr_endMessage = new TextField("THANK YOU FOR PLAYING!", new Vector2(240, 1900), messageFont);
            cr_endMessage.isPlainText = true;
            // Order matters: GoodbyeScreen reads index 6, the closing message, to decide when to
            // exit. Reaching Y below -200 from 1900 takes (1900 + 200) / 0.5 = 4200 frames.
            creditsList.Add(cr_main);
            creditsList.Add(cr_main2);
            creditsList.Add(cr_castTitle);
            creditsList.Add(cr_cast);
            creditsList.Add(cr_thanksTitle);
            creditsList.Add(cr_thanks);
            creditsList.Add(cr_endMessage);
            // Called after setup so the base component's own initialization runs last.
            base.Initialize();
        }

        /// <summary>
        /// For each selected skill row, turns on the description with the same matchNumber and
        /// turns off all the others; with the cursor on Shield (4), only shieldDesc ends up online.
        /// If several rows were selected the last one wins, and if none is, descriptions keep their
        /// previous state.
        /// </summary>
        public void matchDescriptions()
        {
            for (int i = 0; i < skillList.Count; i++)
            {
                if (skillList[i].isSelected)
                {
                    for (int j = 0; j < descriptionList.Count; j++)
                    {
                        if (skillList[i].matchNumber == descriptionList[j].matchNumber)
                        {
                            descriptionList[j].online = true;
                        }
                        else if (skillList[i].matchNumber != descriptionList[j].matchNumber)
                        {
                            descriptionList[j].online = false;
                        }
                    }
                }

            }
        }



        /// <summary>
        /// Sets each description's text from its row's value, which Update copies from the player's
        /// skill levels every frame. Values 1 to 3 pick the matching text, and any other value,
        /// such as 0, leaves the text unchanged.
        /// </summary>
        public void descLevels()
        {
            if (boneBullets.value == 1)
            { boneBulletDesc.text = boneBulletTextL1; }
            else if (boneBullets.value == 2)
            { boneBulletDesc.text = boneBulletTextL2; }
            else if (boneBullets.value == 3)
            { boneBulletDesc.text = boneBulletTextL3; }

            if (bloodRay.value == 1)
            { bloodRayDesc.text = rayTextL1; }
            else if (bloodRay.value == 2)
            { bloodRayDesc.text = rayTextL2; }
            else if (bloodRay.value == 3)
            { bloodRayDesc.text = rayTextL3; }

            if (poisonTeeth.value == 1)
            { poisonTeethDesc.text = poisonTextL1; }
            else if (poisonTeeth.value == 2)
            { poisonTeethDesc.text = poisonTextL2; }
            else if (poisonTeeth.value == 3)
            { poisonTeethDesc.text = poisonTextL3; }

            if (shield.value == 1)
            { shieldDesc.text = shieldL1; }
            else if (shield.value == 2)
            { shieldDesc.text = shieldL2; }
            else if (shield.value == 3)
            { shieldDesc.text = shieldL3; }

            if (speed.value == 1)
            { speedDesc.text = speedL1; }
            else if (speed.value == 2)
            { speedDesc.text = speedL2; }
            else if (speed.value == 3)
            { speedDesc.text = speedL3; }

            if (regeneration.value == 1)
            { regenDesc.text = regenL1; }
            else if (regeneration.value == 2)
            { regenDesc.text = regenL2; }
            else if (regeneration.value == 3)
            { regenDesc.text = regenL3; }
        }

        /// <summary>
        /// Unlocks the first n feats of a group when its counter is n: malignant = 2 puts mFeat1
        /// and mFeat2 online and keeps mFeat3 offline. The switches cover 0 to 3 only, so counts
        /// above 3 are handled by separate checks that unlock all three.
        /// </summary>
        public void manageFeats()
        {

            switch (player.malignant)
            {
                case 0:
                    mFeat1.featOffline = true;
                    mFeat2.featOffline = true;
                    mFeat3.featOffline = true;
                    break;
                case 1:
                    mFeat1.featOffline = false;
                    mFeat2.featOffline = true;
                    mFeat3.featOffline = true;
                    break;
                case 2:
                    mFeat1.featOffline = false;
                    mFeat2.featOffline = false;
                    mFeat3.featOffline = true;
                    break;
                case 3:
                    mFeat1.featOffline = false;
                    mFeat2.featOffline = false;
                    mFeat3.featOffline = false;
                    break;
            }
            // Counters can pass 3 because six skills at three levels can add up to nine points per
            // group; beyond three every feat in the group stays online.
            if (player.malignant > 3)
            {
                mFeat1.featOffline = false;
                mFeat2.featOffline = false;
                mFeat3.featOffline = false;
            }

            // Same rule for benign; this check sits before the switch, but the switch has no case
            // above 3, so the order gives the same result.
            if (player.benign > 3)
            {
                bFeat1.featOffline = false;
                bFeat2.featOffline = false;
                bFeat3.featOffline = false;
            }

            switch (player.benign)
            {
                case 0:
                    bFeat1.featOffline = true;
                    bFeat2.featOffline = true;
                    bFeat3.featOffline = true;
                    break;
                case 1:
                    bFeat1.featOffline = false;
                    bFeat2.featOffline = true;
                    bFeat3.featOffline = true;
                    break;
                case 2:
                    bFeat1.featOffline = false;
                    bFeat2.featOffline = false;
                    bFeat3.featOffline = true;
                    break;
                case 3:
                    bFeat1.featOffline = false;
                    bFeat2.featOffline = false;
                    bFeat3.featOffline = false;
                    break;
            }
        }

        /// <summary>
        /// Shows each skill icon in row 0 when its ability is active and row 1 when it is not.
        /// Update calls it every frame in every state, so the icons match the player at all times.
        /// </summary>
        public void handleSkillIcons()
        {
            if (player.regenActive)
            { regenIcon.currentFrame.Y = 0; }
            else if (!player.regenActive) regenIcon.currentFrame.Y = 1;

            if (player.shieldActive)
            { shieldIcon.currentFrame.Y = 0; }
            else if (!player.shieldActive) shieldIcon.currentFrame.Y = 1;

            if (player.speedActive)
            { speedIcon.currentFrame.Y = 0; }
            else if (!player.speedActive) speedIcon.currentFrame.Y = 1;

            if (player.toxicActive)
            { toxicIcon.currentFrame.Y = 0; }
            else if (!player.toxicActive) toxicIcon.currentFrame.Y = 1;

            if (player.bulletsActive)
            { bloodIcon.currentFrame.Y = 0; }
            else if (!player.bulletsActive) bloodIcon.currentFrame.Y = 1;
        }

        /// <summary>
        /// Counts the wait up one per call and holds it at tutTime; drawTut stays false while
        /// waiting and becomes true on the call that reaches the limit. From the first value of 200
        /// that takes 100 calls. Update calls it only in game, with the tutorial on and hints left.
        /// </summary>
        public void manageTutorial(GameTime gameTime)
        {
            if (tutCounter < tutTime)
            {
                tutCounter += 1;
                drawTut = false;
            }
            if (tutCounter >= tutTime)
            {
                tutCounter = tutTime;
                drawTut = true;
            }
        }

        /// <summary>
        /// Copies the player's progression into the temp fields; Update calls it every frame while
        /// timeToSave is set, so the last copy taken before a level starts is the one restorePlayer
        /// uses.
        /// </summary>
        public void savePlayer()
        {
            tempXp = player.xp;
            tempLevel = player.level;
            tempNextLevelat = player.nextLevelAt;
            tempBulletLevel = player.bulletsLevel;
            tempBloodRayLevel = player.bloodRayLevel;
            tempPoisonLevel = player.poisonTeethLevel;
            tempShieldLevel = player.shieldLevel;
            tempSpeedLevel = player.speedLevel;
            tempRegenLevel = player.regenLevel;
            tempMalignant = player.malignant;
            tempBenign = player.benign;
            tempDamMod = player.damageModifier;
            tempEnergyDrain = player.energyDrainModifier;
            tempEnergyRegen = player.energyRegenRate;
            tempMaxHealth = player.maxHealthValue;
            tempMaxEnergy = player.maxEnergyValue;
            tempSkillPoints = player.skillPoints;
        }

        /// <summary>
        /// Writes the snapshot back to the player, then rebuilds the point icons from the restored
        /// counters. Each rebuilt icon goes through addMalignantPoint or addBenignPoint, which also
        /// set fullHealth or fullEnergy and play the menu cue, so malignant 2 and benign 1 give
        /// three icons and three cues.
        /// </summary>
        public void restorePlayer()
        {
            player.xp = tempXp;
            player.level = tempLevel;
            player.nextLevelAt = tempNextLevelat;
            player.bulletsLevel = tempBulletLevel;
            player.bloodRayLevel = tempBloodRayLevel;
            player.poisonTeethLevel = tempPoisonLevel;
            player.shieldLevel = tempShieldLevel;
            player.speedLevel = tempSpeedLevel;
            player.regenLevel = tempRegenLevel;
            player.malignant = tempMalignant;
            player.benign = tempBenign;
            player.damageModifier = tempDamMod;
            player.energyDrainModifier = tempEnergyDrain;
            player.energyRegenRate = tempEnergyRegen;
            player.maxHealthValue = tempMaxHealth;
            player.skillPoints = tempSkillPoints;
            player.maxEnergyValue = tempMaxEnergy;

            // New lists drop the icons from the abandoned attempt, so the rebuilt icon count
            // matches the restored counters instead of adding to them.
            malignancy = new List<IntElement>();
            benignity = new List<IntElement>();

            for (int i = 0; i < player.malignant; i++)
            {
                addMalignantPoint();
            }
        
            for (int i = 0; i < player.benign; i++)
            {
                addBenignPoint();
            }
        }

        /// <summary>
        /// Runs the snapshot, the start-menu marker update and the HUD data refresh for every
        /// state, then reads the keyboard and branches on the game state for input and screen
        /// changes, and finally stores this frame's keys as oldState.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            currentLevel = ((Game1)Game).currentLevel;
            // Taking the snapshot before any state branch runs means the copy reflects the player
            // as it stood when this frame began.
            if (timeToSave)
            {
                savePlayer();
            }
            // On the start screen this loop runs mainMenuList.Count times but indexes
            // mainMenuList2, so the two lists must keep the same length.
            switch (((Game1)Game).currentGameState)
            {
                case Game1.GameState.Start:

                    for (int i = 0; i < mainMenuList.Count; i++)
                    {
                        mainMenuList2[i].Update(gameTime);
                        tick1.Update(gameTime);
                        tick2.Update(gameTime);
                        manageMainMenu();
                    }
                    break;
            }

            // Keeps icons and skill-row values in step with the player in every state, so the
            // character screen shows current levels the moment it opens.
            handleSkillIcons();
            boneBullets.value = player.bulletsLevel;
            bloodRay.value = player.bloodRayLevel;
            poisonTeeth.value = player.poisonTeethLevel;
            shield.value = player.shieldLevel;
            speed.value = player.speedLevel;
            regeneration.value = player.regenLevel;

            for (int i = 0; i < interfaceList.Count; i++)
            {
                interfaceList[i].Update(gameTime);
            }

            // Truncation would show 0 for health such as 0.4; the next check raises it to 1, while
            // exactly 0 stays 0.
            healthVal = (int)player.healthValue;

            if (player.healthValue < 1 && player.healthValue > 0)
                healthVal = 1;

            energyVal = (int)player.energy;

            // The keyboard is read once here; every edge check below compares it with oldState
            // from the previous frame.
            newState = Keyboard.GetState();
            switch (((Game1)Game).currentGameState)
            {
                // Pause menu: updates its items, moves the cursor on fresh Up or Down presses, and
                // acts on Space for the selected item.
                case Game1.GameState.Paused:

                    for (int i = 0; i < pauseMenuList.Count; i++)
                    {
                        pauseMenuList[i].Update(gameTime);
                    }
                    if (newState.IsKeyDown(Keys.Down) &&
                        oldState.IsKeyDown(Keys.Down) == false)
                    {
                        nextItem(pauseMenuList);
                    }
                    if (newState.IsKeyDown(Keys.Up) &&
                        oldState.IsKeyDown(Keys.Up) == false)
                    {
                        previousItem(pauseMenuList);
                    }
                    if (pauseMain.isSelected)
                    {
                        if (newState.IsKeyDown(Keys.Space) &&
                            oldState.IsKeyDown(Keys.Space) == false)
                        {

                            // Levels 2 and 3 both play through trackCue2, so only level 1 stops
                            // trackCue.
                            if (currentLevel == 1) trackCue.Stop(AudioStopOptions.Immediate);
                            else if (currentLevel == 2) trackCue2.Stop(AudioStopOptions.Immediate);
                            else if (currentLevel == 3) trackCue2.Stop(AudioStopOptions.Immediate);
                            ((Game1)Game).spriteManager.Enabled = true;
                            ((Game1)Game).spriteManager.obstacleList = new List<Tile>();
                            ((Game1)Game).spriteManager.reset();
                            ((Game1)Game).spriteManager.Enabled = false;
                            ((Game1)Game).introCue = ((Game1)Game).soundBank.GetCue("introLoop");
                            ((Game1)Game).introCue.Play();
                            // Clears the point icons; the player's counters are left as they are.
                            reset();
                            ((Game1)Game).bigReset();
                            ((Game1)Game).currentGameState = Game1.GameState.Start;

                        }
                    }
                    else if (pauseCont.isSelected)
                    {
                        // Resuming turns the sprite manager back on before switching to InGame.
                        if (newState.IsKeyDown(Keys.Space) &&
                            oldState.IsKeyDown(Keys.Space) == false)
                        {
                            ((Game1)Game).spriteManager.Enabled = true;
                             ((Game1)Game).currentGameState = Game1.GameState.InGame;
                          
                        }
                    }

                    break;
                // Summary after the last level: locks the player, rates the run by comparing the
                // counters (malignant 5 against benign 4 gives NO CHANCE OF SURVIVAL, equal counts
                // give UNCERTAIN) and rebuilds the text each frame.
                case Game1.GameState.EndOfGame:
                    endGameMessage.Update(gameTime);
                    player.playerLocked = true;
                    if (player.malignant > player.benign) prognosis = "NO CHANCE OF SURVIVAL";
                    else if (player.malignant < player.benign) prognosis = "PATIENT WILL SURVIVE";
                    else if (player.malignant == player.benign) prognosis = "UNCERTAIN";
                    endGameMessage.text =
                        "TOTAL TISSUE DAMAGE: " + ((Game1)Game).spriteManager.endScore +
                        "%\nPROGNOSIS: " + prognosis;

                    if (newState.IsKeyDown(Keys.Space) &&
                        oldState.IsKeyDown(Keys.Space) == false)
                    {
                        ((Game1)Game).PlayCue("menuOk");
                        ((Game1)Game).playerHitAlert.noiseStrength = 0.0f;
                        // Read and cleared by the GoodbyeScreen branch, so the end music starts
                        // once, not every frame.
                        playEndSong = true;
               
                        ((Game1)Game).currentGameState = Game1.GameState.GoodbyeScreen;

                    }




                    break;
                // Per-level summary: while shown it keeps endLevelCount at 0 and rewrites the text
                // from that level's score; Space advances the sprite manager to the next level and
                // switches to its story screen. After level 3 the level number becomes 0 and the
                // game moves to the final summary.
                case Game1.GameState.EndOfLevel:

                    player.playerLocked = true;
                    if (((Game1)Game).spriteManager.currentLevel == 1)
                    {
                        ((Game1)Game).spriteManager.endLevelCount = 0;
                        levelEndMessage.text =                           
                            "TISSUE DAMAGE: " + ((Game1)Game).spriteManager.level1Score +
                            "%\nPATHOLOGY: " + ((Game1)Game).spriteManager.pathology +
                            "\nPRESS SPACE TO PROCEED";
                        if (newState.IsKeyDown(Keys.Space) &&
                            oldState.IsKeyDown(Keys.Space) == false)
                        {
                            ((Game1)Game).PlayCue("menuOk");
                            ((Game1)Game).spriteManager.currentLevel = 2;
                            ((Game1)Game).spriteManager.levelCount = 0;
                            // Cleared on leaving so the level-end message drawn at the end of Draw
                            // shows nothing in the next state.
                            levelEndMessage.text = "";
                            ((Game1)Game).currentGameState = Game1.GameState.BeginLevel2;

                        }
                    }
                    else if (((Game1)Game).spriteManager.currentLevel == 2)
                    {
                        ((Game1)Game).spriteManager.endLevelCount = 0;
                        levelEndMessage.text =
                            "TISSUE DAMAGE: " + ((Game1)Game).spriteManager.level2Score +
                            "%\nPATHOLOGY: " + ((Game1)Game).spriteManager.pathology +
                            "\nPRESS SPACE TO PROCEED";
                        if (newState.IsKeyDown(Keys.Space) &&
                           oldState.IsKeyDown(Keys.Space) == false)
                        {
                              ((Game1)Game).PlayCue("menuOk");
                            ((Game1)Game).spriteManager.currentLevel = 3;
                            ((Game1)Game).spriteManager.levelCount = 0;
                            levelEndMessage.text = "";
                            ((Game1)Game).currentGameState = Game1.GameState.BeginLevel3;
                        }
                    }
                    else if (((Game1)Game).spriteManager.currentLevel == 3)
                    {
                        ((Game1)Game).spriteManager.endLevelCount = 0;
                        levelEndMessage.text =
                            "TISSUE DAMAGE: " + ((Game1)Game).spriteManager.level3Score +
                            "%\nPATHOLOGY: " + ((Game1)Game).spriteManager.pathology +
                            "\nPRESS SPACE TO PROCEED";
                        if (newState.IsKeyDown(Keys.Space) &&
                           oldState.IsKeyDown(Keys.Space) == false)
                        {
                              ((Game1)Game).PlayCue("menuOk");
                            ((Game1)Game).spriteManager.currentLevel = 0;
                            ((Game1)Game).currentGameState = Game1.GameState.EndOfGame;
                        }
                    }
                    break;
                // Start screen: counts frames up to 150 and holds there; scrolling and menu input
                // run only from 150 on, the same threshold Draw uses to show the menu.
                case Game1.GameState.Start:

                    introCounter++;
                    if (introCounter >= 150)
                    {
                        introCounter = 150;

                        menuUltra.Update(gameTime, Game.Window.ClientBounds);
                        menuScroll1.Update(gameTime, Game.Window.ClientBounds);
                        menuScroll2.Update(gameTime, Game.Window.ClientBounds);
                        // Leapfrog: once a strip's X drops below 300 it is moved right after the
                        // other strip; with menuScroll2 at X 449 and 150 pixels wide, a
                        // menuScroll1 at 299 jumps to 599.
                        if (menuScroll1.GetPositionX < 300)
                        menuScroll1.SetPositionX(menuScroll2.GetPositionX + menuScroll2.GetWidth);
                        if (menuScroll2.GetPositionX < 300)
                        menuScroll2.SetPositionX(menuScroll1.GetPositionX + menuScroll1.GetWidth);

                        if (newState.IsKeyDown(Keys.Down) &&
                        oldState.IsKeyDown(Keys.Down) == false)
                        {
                            nextItem(mainMenuList2);
                        }
                        if (newState.IsKeyDown(Keys.Up) &&
                            oldState.IsKeyDown(Keys.Up) == false)
                        {
                            previousItem(mainMenuList2);
                        }

                        // Space acts on whichever text item is selected: Play opens the first
                        // story screen, Controls opens Instructions, Quit stops the intro music
                        // and exits.
                        if (newState.IsKeyDown(Keys.Space) &&
                                oldState.IsKeyDown(Keys.Space) == false)
                        {

                            if (_playBut.isSelected)
                            {
                                ((Game1)Game).PlayCue("menuOk"); 
                                ((Game1)Game).currentGameState = Game1.GameState.BeginLevel;

                            }
                            else if (_instBut.isSelected)
                            {
                                ((Game1)Game).PlayCue("menuOk"); 
                                ((Game1)Game).currentGameState = Game1.GameState.Instructions;

                            }
                            else if (_quitBut.isSelected)
                            {
                                ((Game1)Game).introCue.Stop(AudioStopOptions.Immediate);
                                ((Game1)Game).Exit();
                              
                            }
                        }
                    }
                    break;

                // Credits: the ending sprites animate, the end cue starts once, every entry moves
                // up 0.5 pixel per frame, and the game exits when the closing message at index 6
                // passes Y -200.
                case Game1.GameState.GoodbyeScreen:

                    endingChar.Update(gameTime, Game.Window.ClientBounds);
                    endingScene.Update(gameTime, Game.Window.ClientBounds);
                    if (playEndSong)
                    {
                        ((Game1)Game).endCue.Play();
                        playEndSong = false;
                    }
                    for (int i = 0; i < creditsList.Count; i++)
                    {
                        creditsList[i].position -= new Vector2(0,0.5f);
                        creditsList[i].Update(gameTime);
                    }

                    // Index 6 is the final credit line added in Initialize; reordering creditsList
                    // changes which entry ends the game.
                    if (creditsList[6].position.Y < -200)
                    {
                        ((Game1)Game).endCue.Stop(AudioStopOptions.Immediate);
                        ((Game1)Game).Exit();
                    }
                    break;
                // First story screen: takes a snapshot every frame, hides and pauses the sprite
                // manager, and shows the front story line. messageList must hold at least one line
                // on entry, because element 0 is read before any key check.
                case Game1.GameState.BeginLevel:
                    timeToSave = true;
                    ((Game1)Game).spriteManager.endLevelCount = 0;
                    infoScreen2.Update(gameTime, Game.Window.ClientBounds);
                    stageMessage.text = messageList[0];
                    introCounter = 0;

                    ((Game1)Game).spriteManager.Enabled = false;
                    ((Game1)Game).spriteManager.Visible = false;
                    if (newState.IsKeyDown(Keys.Space) &&
                                oldState.IsKeyDown(Keys.Space) == false)
                    {
                        // Each fresh Space removes the shown line; the four opening lines need
                        // four presses. When the list runs empty, the same frame starts level 1,
                        // so messageList[0] is not read again with the list empty.
                        if (messageList.Count > 0)
                        {
                            ((Game1)Game).PlayCue("menuOk");
                            messageList.RemoveAt(0);
                        }

                        if (messageList.Count <= 0)
                        {
                            ((Game1)Game).introCue.Stop(AudioStopOptions.Immediate);
                            // A new cue is fetched each time the level starts, replacing the one
                            // held from before.
                            trackCue = ((Game1)Game).soundBank.GetCue("level1Music");
                            trackCue.Play();
                            ((Game1)Game).currentGameState = Game1.GameState.InGame;
                            ((Game1)Game).spriteManager.Enabled = true;
                            ((Game1)Game).spriteManager.Visible = true;
                            ((Game1)Game).spriteManager.currentLevelHealth = 0;
                             ((Game1)Game).spriteManager.killedEnemies = 0;
                            // Puts the player at the level-1 spawn point before play resumes.
                            player.position.X = 100;
                            player.position.Y = 225;
                            ((Game1)Game).spriteManager.endLevelCount = 0;
                            // Clearing the flag stops the per-frame snapshot, so restorePlayer
                            // later returns the player to this moment.
                            timeToSave = false;
                        }

                    }
                    break;
                // Level 2 story: the message set is chosen once per visit while setMessage is true
                // (more malignant points give the malignant lines, more benign points the benign
                // ones, a tie the preMalignant ones), then paged like the first screen.
                case Game1.GameState.BeginLevel2:
                    timeToSave = true;
                    ((Game1)Game).spriteManager.endLevelCount = 0;
                    infoScreen2.Update(gameTime, Game.Window.ClientBounds);
                    if (setMessage)
                    {
                        if (player.malignant > player.benign)
                        {
                            messageList = new List<string>();
                            messageList.Add(L2malignanta);
                            messageList.Add(L2malignantb);
                            messageList.Add(L2malignantc);
                        }
                        else if (player.benign > player.malignant)
                        {
                            messageList = new List<string>();
                            messageList.Add(L2benigna);
                            messageList.Add(L2benignb);
                            messageList.Add(L2benignc);
                        }
                        else if (player.malignant == player.benign)
                        {
                            messageList = new List<string>();
                            messageList.Add(L2preMalignanta);
                            messageList.Add(L2preMalignantb);
                            messageList.Add(L2preMalignantc);
                        }
                        // Cleared so later frames on this screen keep paging the same list instead
                        // of rebuilding it.
                        setMessage = false;
                    }
                    stageMessage.text = messageList[0];
                    introCounter = 0;
                    ((Game1)Game).bgSpeed = -0.4f;
                    ((Game1)Game).spriteManager.Enabled = false;
                    ((Game1)Game).spriteManager.Visible = false;
                    if (newState.IsKeyDown(Keys.Space) &&
                                oldState.IsKeyDown(Keys.Space) == false)
                    {
                        if (messageList.Count > 0)
                        {
                            ((Game1)Game).PlayCue("menuOk");
                            messageList.RemoveAt(0);
                        }

                        if (messageList.Count <= 0)
                        {
                          
                            // Level 2 music goes into trackCue2, which the pause path stops for
                            // levels 2 and 3.
                            trackCue2 = ((Game1)Game).soundBank.GetCue("level2Music");
                            trackCue2.Play();
                            ((Game1)Game).currentGameState = Game1.GameState.InGame;
                            ((Game1)Game).spriteManager.Enabled = true;
                            ((Game1)Game).spriteManager.Visible = true;
                            ((Game1)Game).spriteManager.currentLevelHealth = 0;
                            ((Game1)Game).spriteManager.killedEnemies = 0;
                            ((Game1)Game).spriteManager.obstacleList = new List<Tile>();
                            ((Game1)Game).spriteManager.prepareObstacleTiles(((Game1)Game).spriteManager.obstacleLevel2,40,13);
                            player.position.X = 100;
                            player.position.Y = 200;
                            ((Game1)Game).spriteManager.endLevelCount = 0;
                            // Set back so the next story screen picks its lines fresh from the
                            // counters.
                            setMessage = true;
                            timeToSave = false;
                        }

                    }
                    break;
                // Level 3 story: same flow as level 2 with the level 3 texts, level 3 music and
                // level 3 obstacle layout.
                case Game1.GameState.BeginLevel3:
                    ((Game1)Game).spriteManager.endLevelCount = 0;
                    timeToSave = true;
                    infoScreen2.Update(gameTime, Game.Window.ClientBounds);
                    if (setMessage)
                    {
                        if (player.malignant > player.benign)
                        {
                            messageList = new List<string>();
                            messageList.Add(L3malignanta);
                            messageList.Add(L3malignantb);
                            messageList.Add(L3malignantc);
                        }
                        else if (player.benign > player.malignant)
                        {
                            messageList = new List<string>();
                            messageList.Add(L3benigna);
                            messageList.Add(L3benignb);
                            messageList.Add(L3benignc);
                        }
                        else if (player.malignant == player.benign)
                        {
                            messageList = new List<string>();
                            messageList.Add(L3preMalignanta);
                            messageList.Add(L3preMalignantb);
                            messageList.Add(L3preMalignantc);
                        }
                        setMessage = false;
                    }
                    stageMessage.text = messageList[0];

                    introCounter = 0;
                    ((Game1)Game).bgSpeed = -0.05f;
                    ((Game1)Game).spriteManager.Enabled = false;
                    ((Game1)Game).spriteManager.Visible = false;
                    if (newState.IsKeyDown(Keys.Space) &&
                                oldState.IsKeyDown(Keys.Space) == false)
                    {
                        if (messageList.Count > 0)
                        {
                           ((Game1)Game).PlayCue("menuOk");
                            messageList.RemoveAt(0);
                        }

                        if (messageList.Count <= 0)
                        {
                          
                            trackCue2 = ((Game1)Game).soundBank.GetCue("level3Music");
                            trackCue2.Play();
                            ((Game1)Game).currentGameState = Game1.GameState.InGame;
                            ((Game1)Game).spriteManager.Enabled = true;
                            ((Game1)Game).spriteManager.Visible = true;
                            ((Game1)Game).spriteManager.currentLevelHealth = 0;
                            ((Game1)Game).spriteManager.killedEnemies = 0;
                            ((Game1)Game).spriteManager.obstacleList = new List<Tile>();
                            ((Game1)Game).spriteManager.prepareObstacleTiles(((Game1)Game).spriteManager.obstacleLevel3,21,13);
                            player.position.X = 100;
                            player.position.Y = 200;
                            setMessage = true;
                            timeToSave = false;
                        }

                    }
                    break;
                // Controls screen: a fresh Space returns to the start screen.
                case Game1.GameState.Instructions:
                    if (newState.IsKeyDown(Keys.Space) &&
                                oldState.IsKeyDown(Keys.Space) == false)
                    {

                        ((Game1)Game).PlayCue("menuOk"); 
                    ((Game1)Game).currentGameState = Game1.GameState.Start;
                       
                    }
                    break;

                // Unlocks player control; with the tutorial on and hints left, it advances the
                // wait that Draw checks before showing the next hint.
                case Game1.GameState.InGame:

                    player.playerLocked = false;

                    if (((Game1)Game).spriteManager.tutorialOn)
                    {
                        if (tutorialList.Count > 0)
                            manageTutorial(gameTime);

                    }

                    break;
                // Character screen: sets the Space hint's color from the point count, highlights
                // the header for the selected row's type, moves the cursor with Up and Down,
                // spends points, and then refreshes descriptions, their texts and the feat states.
                case Game1.GameState.CharScreen:
                    pressSpace.Update(gameTime);
                    if (player.skillPoints > 0) pressSpace.color = Color.White;
                    else if (!(player.skillPoints >0)) pressSpace.color = Color.Gray;
                    for (int i = 0; i < skillList.Count; i++)
                    {
                        if (skillList[i].isSelected)
                        {
                            // The type tag only picks which header is highlighted; the header of
                            // the other type is turned off.
                            if (skillList[i].type == "M")
                            {
                                malignantHeader.categorySelect = true;
                                benignHeader.categorySelect = false;
                            }
                            else if (skillList[i].type == "B")
                            {
                                benignHeader.categorySelect = true;
                                malignantHeader.categorySelect = false;
                            }
                        }
                        skillList[i].Update(gameTime);
                    }

                    for (int i = 0; i < headerList.Count; i++)
                    {
                        headerList[i].Update(gameTime);
                    }
                    for (int i = 0; i < featList.Count; i++)
                    {
                        featList[i].Update(gameTime);
                    }
                    if (newState.IsKeyDown(Keys.Down) &&
                        oldState.IsKeyDown(Keys.Down) == false)
                    {
                        nextItem(skillList);
                    }
                    if (newState.IsKeyDown(Keys.Up) &&
                        oldState.IsKeyDown(Keys.Up) == false)
                    {
                        previousItem(skillList);
                    }
                    // assignSkills reads the keyboard itself and updates oldState, so it runs only
                    // when there are points to spend.
                    if (player.skillPoints > 0)
                    {
                        assignSkills();
                    }

                    matchDescriptions();
                    descLevels();
                    manageFeats();

                    break;
                // Game-over menu: quitting restarts the intro music, clears the point icons,
                // rebuilds level 1 tiles and resets game state; Continue asks Game1 to restart the
                // level.
                case Game1.GameState.GameOver:

                    for (int i = 0; i < gameOverMenuList.Count; i++)
                    {
                        gameOverMenuList[i].Update(gameTime);
                    }
                    if (newState.IsKeyDown(Keys.Down) &&
                        oldState.IsKeyDown(Keys.Down) == false)
                    {
                        nextItem(gameOverMenuList);
                    }
                    if (newState.IsKeyDown(Keys.Up) &&
                        oldState.IsKeyDown(Keys.Up) == false)
                    {
                        previousItem(gameOverMenuList);
                    }
                    if (mainMenuBut.isSelected)
                    {
                        if (newState.IsKeyDown(Keys.Space) &&
                            oldState.IsKeyDown(Keys.Space) == false)
                        {
                            ((Game1)Game).introCue = ((Game1)Game).soundBank.GetCue("introLoop");
                            ((Game1)Game).introCue.Play();
                            ((Game1)Game).currentGameState = Game1.GameState.Start;
                            // Clears the point icons before the tiles and game state are rebuilt
                            // for a fresh run from level 1.
                            reset();
                            ((Game1)Game).tileList = new List<Tile>();
                            ((Game1)Game).manageTiles(((Game1)Game).tileLevel1);

                            ((Game1)Game).bigReset();
                        }
                    }
                    else if (continueBut.isSelected)
                    {
                        if (newState.IsKeyDown(Keys.Space) &&
                            oldState.IsKeyDown(Keys.Space) == false)
                            ((Game1)Game).restartLevel();
                    }

                    break;
            }
            // Must stay after every branch so the next frame's edge checks compare with this
            // frame's keys.
            oldState = newState;
            base.Update(gameTime);
        }

        /// <summary>
        /// Puts the tick markers beside the active image button: 50 pixels left of its left edge
        /// and 10 pixels right of its right edge, both 25 pixels below its top. If none is active
        /// the markers stay where they were.
        /// </summary>
        public void manageMainMenu()
        {
            for (int i = 0; i < mainMenuList.Count; i++)
            {
                if (mainMenuList[i].active)
                {
                    tick1.position = new Vector2(mainMenuList[i].GetPositionX - 50, mainMenuList[i].GetPositionY + 25);
                    tick2.position = new Vector2(mainMenuList[i].GetPositionX + mainMenuList[i].GetWidth + 10, mainMenuList[i].GetPositionY + 25);
                }
            }
        }

        /// <summary>
        /// Spends one point per fresh Space on the selected row when its skill is below level 3,
        /// raising the malignant counter for bullets, ray and toxic and the benign counter for
        /// shield, speed and regeneration. With bullets at level 2 and one point, bullets go to 3,
        /// points to 0, malignant up by one and one icon added; a row already at 3 spends nothing.
        /// </summary>
        public void assignSkills()
        {
            // Overwrites newState with a fresh read, so the Space check here and the rest of the
            // frame use this state.
            newState = Keyboard.GetState();

            if (newState.IsKeyDown(Keys.Space) &&
                oldState.IsKeyDown(Keys.Space) == false)
            {
                if (boneBullets.isSelected && player.bulletsLevel < 3)
                {
                    player.bulletsLevel += 1;
                    player.skillPoints -= 1;
                    player.malignant += 1;
                    addMalignantPoint();
                }
                else if (bloodRay.isSelected && player.bloodRayLevel < 3)
                {
                    player.bloodRayLevel += 1;
                    player.skillPoints -= 1;
                    player.malignant += 1;
                    addMalignantPoint();
                }
                else if (poisonTeeth.isSelected && player.poisonTeethLevel < 3)
                {
                    player.poisonTeethLevel += 1;
                    player.skillPoints -= 1;
                    player.malignant += 1;
                    addMalignantPoint();
                }
                else if (shield.isSelected && player.shieldLevel < 3)
                {
                    player.shieldLevel += 1;
                    player.skillPoints -= 1;
                    player.benign += 1;
                    addBenignPoint();
                }
                else if (speed.isSelected && player.speedLevel < 3)
                {
                    player.speedLevel += 1;
                    player.skillPoints -= 1;
                    player.benign += 1;
                    addBenignPoint();


                }
                else if (regeneration.isSelected && player.regenLevel < 3)
                {
                    player.regenLevel += 1;
                    player.skillPoints -= 1;
                    player.benign += 1;
                    addBenignPoint();


                }
            }
            // Updates oldState here as well as at the end of Update.
            oldState = newState;
        }

        /// <summary>
        /// Empties both icon lists: each pass removes index i and steps i back, so index 0 is
        /// removed until nothing remains. The player's counters are not changed.
        /// </summary>
        public void reset()
        {
            if (malignancy.Count > 0)
            {
                for (int i = 0; i < malignancy.Count; i++)
                {
                    malignancy.RemoveAt(i);
                    i--;
                }
            }
            if (benignity.Count > 0)
            {
                for (int i = 0; i < benignity.Count; i++)
                {
                    benignity.RemoveAt(i);
                    i--;
                }
            }
        }
        /// <summary>
        /// Adds one malignant icon, whose final place is set on the character screen, then sets the
        /// player's fullHealth flag and plays the confirm cue. ContentManager caches loaded assets
        /// by name, so repeated calls reuse the same texture.
        /// </summary>
        public void addMalignantPoint()
        {

            malignancy.Add(new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i17"), new Vector2(150, 200),
                new Point(25, 23), 0, new Point(0, 0),
                new Point(1, 1), new Vector2(0, 0), "hitSound", 0, 0));
            player.fullHealth = true;
            ((Game1)Game).PlayCue("menuOk"); 

        }
        /// <summary>
        /// Benign counterpart: adds an icon, sets the player's fullEnergy flag and plays the
        /// confirm cue.
        /// </summary>
        public void addBenignPoint()
        {


            benignity.Add(new IntElement(Game.Content.Load<Texture2D>("images\\interface\\i17"), new Vector2(500, 200),
                 new Point(25, 23), 0, new Point(0, 0),
                 new Point(1, 1), new Vector2(0, 0), "hitSound", 0, 0));
            player.fullEnergy = true;
             ((Game1)Game).PlayCue("menuOk"); 

        }
        /// <summary>
        /// Moves the selection one step down the list from the first selected item; at the last
        /// item nothing changes, since there is no wrap-around. The move cue plays only when the
        /// selection moves, and with no item selected the call does nothing. With three items and
        /// item 0 selected, item 1 becomes selected.
        /// </summary>
        public void nextItem(List<TextField> _list)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i].isSelected)
                {
                    if (i + 1 < _list.Count)
                    {
                        _list[i + 1].isSelected = true;
                        _list[i].isSelected = false;
                        ((Game1)Game).PlayCue("menuUpDown");
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Same step for image buttons, using their active flag in place of isSelected.
        /// </summary>
        public void nextItem(List<IntElement> _list)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i].active)
                {
                    if (i + 1 < _list.Count)
                    {
                        _list[i + 1].active = true;
                        _list[i].active = false;
                        ((Game1)Game).PlayCue("menuUpDown");
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Moves the selection one step up from the last selected item scanning from the end; at
        /// the first item nothing changes and no cue plays.
        /// </summary>
        public void previousItem(List<TextField> _list)
        {
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                if (_list[i].isSelected)
                {
                    if (i - 1 >= 0)
                    {
                        _list[i - 1].isSelected = true;
                        _list[i].isSelected = false;
                        ((Game1)Game).PlayCue("menuUpDown");
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Image-button version of the upward step; it also requires the target to be selectable,
        /// otherwise the active item stays put.
        /// </summary>
        public void previousItem(List<IntElement> _list)
        {
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                if (_list[i].active)
                {
                    if (i - 1 >= 0)
                    {
                        if (_list[i - 1].selectable)
                        {
                            _list[i - 1].active = true;
                            _list[i].active = false;
                            ((Game1)Game).PlayCue("menuUpDown");
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws every element of interfaceList in a single sprite batch.
        /// </summary>
        public void drawInterface(GameTime gameTime)
        {
            spriteBatch.Begin();

            foreach (IntElement _element in interfaceList)
                _element.Draw(gameTime, spriteBatch);

            spriteBatch.End();
        }

        /// <summary>
        /// Draws player level and skill points inside its own Begin and End, then the skill rows,
        /// feats, headers and only the description whose online flag matchDescriptions set.
        /// </summary>
        public void DrawCharScreen(GameTime gameTime)
        {
            spriteBatch.Begin();
            spriteBatch.DrawString(scoreFont, "Player Level: " + player.level,
                new Vector2(70, 500),
                Color.White);
            spriteBatch.DrawString(scoreFont, "Skill Points: " + player.skillPoints,
                new Vector2(600, 500),
                Color.White);

            spriteBatch.End();
            for (int i = 0; i < skillList.Count; i++)
            {
                skillList[i].Draw(gameTime, spriteBatch);
            }
            for (int i = 0; i < featList.Count; i++)
            {
                featList[i].Draw(gameTime, spriteBatch);
            }
            for (int i = 0; i < headerList.Count; i++)
            {
                headerList[i].Draw(gameTime, spriteBatch);
            }
            for (int i = 0; i < descriptionList.Count; i++)
            {
                // Only the description for the selected row is online, so one description shows at
                // a time.
                if (descriptionList[i].online)
                    descriptionList[i].Draw(gameTime, spriteBatch);
            }
        }

        /// <summary>
        /// Draws the screen matching the current game state, then, in any state, the level-end
        /// message when the sprite manager's current level has its boss flag set.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            switch (((Game1)Game).currentGameState)
            {
                // The final summary text, rebuilt each frame by Update.
                case Game1.GameState.EndOfGame:
                    endGameMessage.Draw(gameTime, spriteBatch);

                    break;
                case Game1.GameState.GoodbyeScreen:

                    // The scene is drawn before the character so the character appears on top; the
                    // scrolling credits follow.
                    spriteBatch.Begin();
                    endingScene.Draw(gameTime, spriteBatch);
                    endingChar.Draw(gameTime, spriteBatch);
                                                
                    spriteBatch.End();
                    for (int i = 0; i < creditsList.Count; i++)
                    {
                        creditsList[i].Draw(gameTime, spriteBatch);
                    }
                    break;
                // Pause screen: the in-game HUD in one batch, drawn in call order so the bars and
                // icons overlay the frame pieces, then the level-up prompt and the pause texts.
                case Game1.GameState.Paused:
                    spriteBatch.Begin();
                    spriteBatch.DrawString(scoreFont, "EXP" + player.xp,
                        new Vector2(20, 550), Color.White);
                    interfaceBg3.Draw(gameTime, spriteBatch);
                    interfaceBg.Draw(gameTime, spriteBatch);
                    interfaceBg2.Draw(gameTime, spriteBatch);
                    healthBar.Draw(gameTime, spriteBatch, healthVal);
                    energyBar.Draw(gameTime, spriteBatch, energyVal);

                    foreach (IntElement _element in skillIconList)
                    {
                        _element.Draw(gameTime, spriteBatch);
                    }


                    xpBar.Draw(gameTime, spriteBatch,
                        player.xpForBar);
                    spriteBatch.End();


                    if (player.skillPoints > 0)
                    {
                        levelPrompt.Draw(gameTime, spriteBatch);
                    }

                    pauseCont.Draw(gameTime, spriteBatch);
                    pauseMain.Draw(gameTime, spriteBatch);
                    break;
                // Title from 50 frames and menu from 150, matching the point at which Update
                // starts accepting menu input.
                case Game1.GameState.Start:
                    if (introCounter >= 50)
                        _title.Draw(gameTime, spriteBatch);

                    if (introCounter >= 150)
                    {
                        foreach (TextField _element in mainMenuList2)
                            _element.Draw(gameTime, spriteBatch);
                    }
                    break;
                // Story screen: backdrop and message box in one batch, then the current story line
                // on top.
                case Game1.GameState.BeginLevel:
                    spriteBatch.Begin();
                    infoScreen2.Draw(gameTime, spriteBatch);
                    messBack.Draw(gameTime, spriteBatch);
                    spriteBatch.End();
                    stageMessage.Draw(gameTime, spriteBatch);
                    break;
                case Game1.GameState.BeginLevel2:
                    spriteBatch.Begin();
                    infoScreen2.Draw(gameTime, spriteBatch);
                    messBack.Draw(gameTime, spriteBatch);
                    spriteBatch.End();
                    stageMessage.Draw(gameTime, spriteBatch);
                    break;
                case Game1.GameState.BeginLevel3:
                    spriteBatch.Begin();
                    infoScreen2.Draw(gameTime, spriteBatch);
                    messBack.Draw(gameTime, spriteBatch);
                    spriteBatch.End();
                    stageMessage.Draw(gameTime, spriteBatch);
                    break;
                case Game1.GameState.Instructions:
                    instruct.Draw(gameTime, spriteBatch);
                    break;
                // Level summary: the same HUD as in game, with the summary text drawn by the
                // shared check after the switch.
                case Game1.GameState.EndOfLevel:
                    spriteBatch.Begin();
                    spriteBatch.DrawString(scoreFont, "EXP" + player.xp,
                        new Vector2(20, 550), Color.White);
                    interfaceBg3.Draw(gameTime, spriteBatch);
                    interfaceBg.Draw(gameTime, spriteBatch);
                    interfaceBg2.Draw(gameTime, spriteBatch);
                    healthBar.Draw(gameTime, spriteBatch, healthVal);
                    energyBar.Draw(gameTime, spriteBatch, energyVal);
                    foreach (IntElement _element in skillIconList)
                    {
                        _element.Draw(gameTime, spriteBatch);
                    }
                    xpBar.Draw(gameTime, spriteBatch, player.xpForBar);
                    spriteBatch.End();
                    if (player.skillPoints > 0)
                    {
                        levelPrompt.Draw(gameTime, spriteBatch);
                    }
                    break;
                // In-game HUD, plus the tutorial hint when its wait is over.
                case Game1.GameState.InGame:
                    spriteBatch.Begin();
                    spriteBatch.DrawString(scoreFont, "EXP" + player.xp,
                        new Vector2(20, 550), Color.White);
                    interfaceBg3.Draw(gameTime, spriteBatch);
                    interfaceBg.Draw(gameTime, spriteBatch);
                    interfaceBg2.Draw(gameTime, spriteBatch);
                    healthBar.Draw(gameTime, spriteBatch, healthVal);
                    energyBar.Draw(gameTime, spriteBatch, energyVal);
                    foreach (IntElement _element in skillIconList)
                    {
                        _element.Draw(gameTime, spriteBatch);
                    }
                    xpBar.Draw(gameTime, spriteBatch, player.xpForBar);
                    spriteBatch.End();

                    if (player.skillPoints > 0)
                        levelPrompt.Draw(gameTime, spriteBatch);

                    if (((Game1)Game).spriteManager.tutorialOn)
                    {


                        // Display time is counted here, once per Draw call: the hint draws while
                        // the count is 1 to 299 and is removed on the 300th call, which also
                        // restarts the wait from 0, so each later hint waits 300 Updates and then
                        // shows for 299 frames.
                        if (tutorialList.Count > 0)
                        {
                            if (drawTut)
                            {
                                drawTutCount++;
                                if (drawTutCount < tutTime)
                                {
                                    tutorialList[0].Draw(gameTime, spriteBatch);


                                }
                                else if (drawTutCount >= tutTime)
                                {
                                    tutorialList.RemoveAt(0);
                                    // Restarting the wait makes manageTutorial clear drawTut on
                                    // its next call, so the next hint is hidden until the full
                                    // delay has passed.
                                    tutCounter = 0;
                                    drawTutCount = 0;

                                }
                            }

                        }
                    }

                    break;
                // Character screen: clears to black, draws the skill page, then the HUD pieces and
                // the point icons in rows.
                case Game1.GameState.CharScreen:
                    GraphicsDevice.Clear(Color.Black);
                    DrawCharScreen(gameTime);
                    spriteBatch.Begin();
                    interfaceBg2.Draw(gameTime, spriteBatch);
                    interfaceBg.Draw(gameTime, spriteBatch);
                    healthBar.Draw(gameTime, spriteBatch, healthVal);
                    energyBar.Draw(gameTime, spriteBatch, energyVal);
                    xpBar.Draw(gameTime, spriteBatch,
                        player.xpForBar);
                    foreach (IntElement _element in skillIconList)
                    {
                        _element.Draw(gameTime, spriteBatch);
                    }
                    for (int i = 0; i < malignancy.Count; i++)
                    {
                        malignancy[i].Draw(gameTime, spriteBatch);
                        // Positions are set after each icon is drawn, so they take effect from the
                        // next frame; icon i goes to 620 + 25·i, so the third malignant icon (i =
                        // 2) sits at 670, Y 70.
                        malignancy[i].position.X = 620 + (i * 25);
                        malignancy[i].position.Y = 70;
                    }

                    for (int i = 0; i < benignity.Count; i++)
                    {
                        benignity[i].Draw(gameTime, spriteBatch);
                        // Benign icons follow the same spacing from X 580 on the row at Y 270.
                        benignity[i].position.X = 580 + (i * 25);
                        benignity[i].position.Y = 270;
                    }
                    spriteBatch.End();
                    pressSpace.Draw(gameTime, spriteBatch);
                    break;
                // Draws the Continue and Quit to Main Menu items.
                case Game1.GameState.GameOver:
                    foreach (TextField _element in gameOverMenuList)
                        _element.Draw(gameTime, spriteBatch);




                    break;
            }


            // Runs after the state switch in every state; after the last level the sprite
            // manager's level is 0, so no branch matches and the message is no longer drawn.
            if (((Game1)Game).spriteManager.currentLevel == 1)
            { if (((Game1)Game).spriteManager.boss1Dead) levelEndMessage.Draw(gameTime, spriteBatch); }
            else if (((Game1)Game).spriteManager.currentLevel == 2)
            { if (((Game1)Game).spriteManager.boss2Dead) levelEndMessage.Draw(gameTime, spriteBatch); }
            else if (((Game1)Game).spriteManager.currentLevel == 3)
            { if (((Game1)Game).spriteManager.boss3Dead) levelEndMessage.Draw(gameTime, spriteBatch); }
            // Lets the base component finish its own drawing.
            base.Draw(gameTime);
        }
    }
}
