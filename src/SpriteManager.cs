using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Prognosis
{
    /// <summary>
    /// Runs play: brings each stage's enemies and boss in on a schedule, moves the player, the
    /// bullets and the obstacles, works out every hit, and plays the cues the sprites ask for. It
    /// only moves while the game is InGame.
    /// </summary>
    public class SpriteManager : DrawableGameComponent
    {
        SpriteBatch spriteBatch;
        public UserControlledSprite player;

        Texture2D poisonTexture;
        Texture2D boneBulletTexture;
        Texture2D poisonBulletTexture;
        Texture2D enemyBulletTexture;
        Texture2D rayTexture;
        Texture2D explosionTexture;
        Texture2D powerUpTexture;
        Texture2D obstacleTexture;

        public List<Enemy> enemyList = new List<Enemy>();
        public List<CrossHair> crossHairList = new List<CrossHair>();
        public List<AutomatedSprite> boneBulletList = new List<AutomatedSprite>();
        public List<AutomatedSprite> poisonBulletList = new List<AutomatedSprite>();
        public List<AutomatedSprite> enemyBulletList = new List<AutomatedSprite>();
        public List<Animation> explosionList = new List<Animation>();
        public List<PowerUp> powerUpList = new List<PowerUp>();
        public List<Tile> obstacleList = new List<Tile>();
        public Boss boss;

        Cue bloodRayCue;
        Cue boss1RayCue;
        Cue boss2LoopCue;
        Rectangle bloodRayRect;

        public bool playShieldSound = false;
        public bool playShieldSoundOff = false;
        public bool playSpeedSoundOn = false;
        public bool playSpeedSoundOff = false;

        public int currentLevel = 1;
        // Frames since the stage began; the schedules below are read against it.
        public int levelCount = 0;
        // Frames since the stage's boss died; the level-end screen comes at endLevelTime.
        public int endLevelCount = 0;
        /// <summary>
        /// 180 frames, three seconds at the 60 a second the Beamer timing also assumes.
        /// </summary>
        const int endLevelTime = 180;

        // Enemies the stage has killed, and enemies it has lost either way (killed or gone off
        // the left edge); tissue damage is the one as a percentage of the other.
        public int killedEnemies = 0;
        public int currentLevelHealth = 0;
        public int level1Score = 0;
        public int level2Score = 0;
        public int level3Score = 0;
        public int endScore = 0;
        public string pathology = "";

        public bool tutorialOn = false;
        public bool boss1Dead = false;
        public bool boss2Dead = false;
        public bool boss3Dead = false;

        const float enemyBulletDamage = 5f;

        // Each entry: the frame it comes at, the enemy type and its height. The entries of the
        // first round come again each round, 25 lower, for three rounds; BOSS ends the stage.
        const int scheduleRounds = 3;
        /// <summary>
        /// 2400 frames a round; three rounds end at 7200, the frame the boss comes.
        /// </summary>
        const int roundLength = 2400;
        string[] scheduleLevel1 =
        {
            "60 WORM1 120", "90 WORM1 140", "120 WORM1 160", "240 BLOB 300", "360 WORM2 400",
            "380 WORM2 420", "400 WORM2 440", "540 EYE 200", "600 TOOTH1 350", "780 SPITTER1 100",
            "900 BLOB 450", "960 EYE 300", "1080 FETUS 220", "1200 WORM1 80", "1230 WORM1 100",
            "1260 WORM1 120", "1380 SPITTER1 420", "1500 TOOTH1 150", "1620 BLOB 100", "1680 EYE 400",
            "1800 FETUS 350", "1920 WORM2 200", "1950 WORM2 250", "2040 SPITTER1 250",
            "2160 TOOTH1 300", "7200 BOSS 0"
        };
        string[] scheduleLevel2 =
        {
            "60 WORM1 150", "90 WORM1 170", "240 SPITTER2 120", "360 BONEHEADSHIELD 250",
            "380 BONEHEADBRAIN 150", "600 LASER1 30", "780 EXPLODINGCELL 300", "900 BIGFLESH1 200",
            "1080 CROSSHAIR 100", "1200 SPITTER2 400", "1320 LASER2 300", "1500 EYE 150",
            "1620 EXPLODINGCELL 100", "1800 BONEHEADBRAIN 350", "1980 BIGFLESH1 380",
            "2100 CROSSHAIR 450", "7200 BOSS 0"
        };
        string[] scheduleLevel3 =
        {
            "60 BLOB 150", "180 CROSSHAIR 400", "300 LASER1 300", "420 SPITTER2 100",
            "540 BONEHEADSHIELD 300", "560 BONEHEADBRAIN 200", "780 EXPLODINGCELL 250",
            "900 LASER2 30", "1020 BIGFLESH1 100", "1200 FETUS 300", "1320 TOOTH1 200",
            "1440 CROSSHAIR 80", "1560 EXPLODINGCELL 420", "1800 BONEHEADSHIELD 150",
            "2100 BIGFLESH1 300", "7200 BOSS 0"
        };

        // Obstacle maps over the play area, one 40-pixel cell a character; # is an obstacle.
        public string[] obstacleLevel2 =
        {
            "........................................",
            "..........##..............###...........",
            "..........##...............#............",
            ".....................##.................",
            "..............................##........",
            ".......#.............##.......##........",
            ".......#................................",
            ".......#..........#.................##..",
            "..................#.................##..",
            "...........###..........##..............",
            "........................##......#.......",
            "................................#.......",
            "........................................"
        };
        public string[] obstacleLevel3 =
        {
            ".....................",
            "............##.......",
            "............##.......",
            "..................#..",
            ".......#..........#..",
            ".......#.............",
            ".....................",
            "...........###.......",
            ".....................",
            "................##...",
            "........#.......##...",
            "........#............",
            "....................."
        };

        public SpriteManager(Game game)
            : base(game)
        {
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            // The player sheet has three rows: normal, shield and hit.
            player = new UserControlledSprite(Game.Content.Load<Texture2D>("images\\player\\p1"),
                new Vector2(100, 225), new Point(60, 40), 4, new Point(0, 0), new Point(4, 3),
                new Vector2(3, 3), 60, this);
            boneBulletTexture = Game.Content.Load<Texture2D>("images\\other\\o1");
            poisonBulletTexture = Game.Content.Load<Texture2D>("images\\other\\o2");
            enemyBulletTexture = Game.Content.Load<Texture2D>("images\\other\\o3");
            rayTexture = Game.Content.Load<Texture2D>("images\\other\\o4");
            explosionTexture = Game.Content.Load<Texture2D>("images\\other\\o5");
            poisonTexture = Game.Content.Load<Texture2D>("images\\other\\o6");
            powerUpTexture = Game.Content.Load<Texture2D>("images\\other\\o7");
            obstacleTexture = Game.Content.Load<Texture2D>("images\\other\\o9");
            base.LoadContent();
        }

        Game1 game
        {
            get { return (Game1)Game; }
        }

        /// <summary>
        /// Fires from player.bulletPos. From level 2 on, toxic tissue goes out three at a time.
        /// </summary>
        public void spawnBullet(string type)
        {
            if (type == "bone")
                boneBulletList.Add(new AutomatedSprite(boneBulletTexture, player.bulletPos,
                    new Point(12, 6), 0, new Point(0, 0), new Point(1, 1), new Vector2(8, 0), null, 0, 0));
            else if (type == "poison")
            {
                // From level 2, vertical speeds -1, 0 and 1 give three shots fanning out.
                int spread = player.poisonTeethLevel >= 2 ? 1 : 0;
                for (int i = -spread; i <= spread; i++)
                    poisonBulletList.Add(new AutomatedSprite(poisonBulletTexture, player.bulletPos,
                        new Point(12, 12), 0, new Point(0, 0), new Point(1, 1), new Vector2(6, i), null, 0, 0));
            }
        }

        /// <summary>
        /// Lays one obstacle Tile for every # of the map over the play area, from y 30.
        /// </summary>
        public void prepareObstacleTiles(string[] map, int width, int height)
        {
            // Every map row must hold at least width characters. Level 2's 40 columns reach 1600
            // pixels, past the screen, and scroll in; 13 rows end at y 550.
            for (int row = 0; row < height; row++)
                for (int col = 0; col < width; col++)
                    if (map[row][col] == '#')
                        obstacleList.Add(new Tile(obstacleTexture, new Vector2(col * 40, 30 + row * 40),
                            new Point(40, 40)));
        }

        /// <summary>
        /// Clears everything in play: enemies, bullets, the boss, explosions and power-ups.
        /// </summary>
        void clearPlay()
        {
            enemyList = new List<Enemy>();
            crossHairList = new List<CrossHair>();
            boneBulletList = new List<AutomatedSprite>();
            poisonBulletList = new List<AutomatedSprite>();
            enemyBulletList = new List<AutomatedSprite>();
            explosionList = new List<Animation>();
            powerUpList = new List<PowerUp>();
            boss = null;
            stopCue(ref bloodRayCue);
            stopCue(ref boss1RayCue);
            stopCue(ref boss2LoopCue);
            boss1Dead = false;
            boss2Dead = false;
            boss3Dead = false;
            levelCount = 0;
            endLevelCount = 0;
        }

        /// <summary>
        /// A new game: stage 1, no scores, and the player as it first was.
        /// </summary>
        public void reset()
        {
            clearPlay();
            // Unlike clearPlay, a new game also drops the obstacles.
            obstacleList = new List<Tile>();
            currentLevel = 1;
            killedEnemies = 0;
            currentLevelHealth = 0;
            level1Score = 0;
            level2Score = 0;
            level3Score = 0;
            endScore = 0;
            pathology = "";
            player.reset();
            player.position = new Vector2(100, 225);
        }

        /// <summary>
        /// The current stage from its start, its obstacles laid again.
        /// </summary>
        public void restartLevel()
        {
            clearPlay();
            killedEnemies = 0;
            currentLevelHealth = 0;
            obstacleList = new List<Tile>();
            if (currentLevel == 2)
                prepareObstacleTiles(obstacleLevel2, 40, 13);
            else if (currentLevel == 3)
                prepareObstacleTiles(obstacleLevel3, 21, 13);
            // Stage 1 starts the player at y 225, later stages at 200.
            player.position = new Vector2(100, currentLevel == 1 ? 225 : 200);
        }

        /// <summary>
        /// The player has died: the stage music stops and the game over menu shows.
        /// </summary>
        public void gameOver()
        {
            stopStageMusic();
            game.currentGameState = Game1.GameState.GameOver;
        }

        void stopStageMusic()
        {
            // Stage 1 plays trackCue and later stages trackCue2, which may be null.
            if (currentLevel == 1)
                game.gameMenu.trackCue.Stop(AudioStopOptions.Immediate);
            else if (game.gameMenu.trackCue2 != null)
                game.gameMenu.trackCue2.Stop(AudioStopOptions.Immediate);
        }

        void stopCue(ref Cue cue)
        {
            if (cue != null)
                cue.Stop(AudioStopOptions.Immediate);
            // Nulled so the next keepCue fetches a new cue instead of touching a stopped one.
            cue = null;
        }

        /// <summary>
        /// Starts a looping cue unless it is already playing.
        /// </summary>
        void keepCue(ref Cue cue, string cueName)
        {
            // A stopped or finished XNA Cue cannot be played again, so a fresh one is fetched from
            // the sound bank.
            if (cue == null || !cue.IsPlaying)
            {
                cue = game.soundBank.GetCue(cueName);
                cue.Play();
            }
        }

        void spawnSchedule()
        {
            // A stage past 3 gets an empty schedule, so nothing spawns.
            string[] schedule = currentLevel == 1 ? scheduleLevel1 :
                currentLevel == 2 ? scheduleLevel2 : currentLevel == 3 ? scheduleLevel3 : new string[0];
            foreach (string entry in schedule)
            {
                string[] parts = entry.Split(' ');
                int frame = int.Parse(parts[0]);
                // Entries below roundLength repeat each round; later ones (BOSS at 7200) stay at
                // round 0 and fire only on their own frame. C# division truncates toward zero, so
                // frames before an entry give round 0, not -1. For "60 WORM1 120": frame 2460 is
                // round 1 at y 145, 4860 is round 2 at y 170, and 7260 would be round 3, which is
                // dropped.
                int round = frame < roundLength ? (levelCount - frame) / roundLength : 0;
                if (round < scheduleRounds && frame + round * roundLength == levelCount)
                    spawnEnemy(parts[1], int.Parse(parts[2]) + round * 25);
            }
        }

        void spawnEnemy(string type, int y)
        {
            // Every enemy enters at x 800, the line past which the player's bullets are dropped.
            Vector2 position = new Vector2(800, y);
            switch (type)
            {
                case "WORM1": addEnemy("e1", type, position, new Point(50, 20), new Point(2, 1), new Vector2(-1, 0)); break;
                case "WORM2": addEnemy("e2", type, position, new Point(30, 14), new Point(2, 1), new Vector2(-1, 0)); break;
                case "BLOB": addEnemy("e3", type, position, new Point(40, 40), new Point(2, 1), new Vector2(-2, 0)); break;
                case "TOOTH1": addEnemy("e4", type, position, new Point(60, 40), new Point(2, 1), new Vector2(-2, 0)); break;
                case "SPITTER1": addEnemy("e5", type, position, new Point(50, 50), new Point(7, 1), new Vector2(-1, 0)); break;
                case "SPITTER2": addEnemy("e6", type, position, new Point(50, 50), new Point(7, 1), new Vector2(-1, 0)); break;
                case "EYE": addEnemy("e7", type, position, new Point(40, 40), new Point(1, 1), new Vector2(-1.5f, 0)); break;
                case "FETUS": addEnemy("e8", type, position, new Point(80, 80), new Point(3, 1), new Vector2(-2, 0)); break;
                case "BONEHEADSHIELD": addEnemy("e9", type, position, new Point(70, 90), new Point(2, 1), new Vector2(-2, 0)); break;
                case "BONEHEADBRAIN": addEnemy("e10", type, position, new Point(50, 50), new Point(1, 1), new Vector2(-2, 0)); break;
                case "BIGFLESH1": addEnemy("e11", type, position, new Point(120, 120), new Point(2, 1), new Vector2(-0.5f, 0)); break;
                case "EXPLODINGCELL": addEnemy("e12", type, position, new Point(60, 60), new Point(2, 1), new Vector2(-1, 0)); break;
                case "LASER1": addEnemy("e13", type, position, new Point(20, 200), new Point(2, 1), new Vector2(-1, 0)); break;
                case "LASER2": addEnemy("e14", type, position, new Point(20, 200), new Point(2, 1), new Vector2(-1.5f, 0)); break;
                case "CROSSHAIR":
                    crossHairList.Add(new CrossHair(Game.Content.Load<Texture2D>("images\\enemy\\e15"), position,
                        new Point(40, 40), 4, new Point(0, 0), new Point(2, 1), Vector2.Zero, 100, "hitSound", 0, 40));
                    break;
                case "BOSS": startBoss(); break;
            }
        }

        void addEnemy(string image, string type, Vector2 position, Point frameSize, Point sheetSize, Vector2 speed)
        {
            // ContentManager caches by name, so loading at each spawn gives the same texture after
            // the first time.
            enemyList.Add(new Enemy(Game.Content.Load<Texture2D>("images\\enemy\\" + image), poisonTexture,
                position, frameSize, 4, new Point(0, 0), sheetSize, speed, 100, "hitSound", 0, 10, type));
        }

        Bosspart bossPart(string image, Vector2 position, Point frameSize, Point sheetSize, Vector2 speed, string type)
        {
            return new Bosspart(Game.Content.Load<Texture2D>("images\\boss\\" + image), poisonTexture, position,
                frameSize, 0, new Point(0, 0), sheetSize, speed, 100, "hitSound", 50, 100, type);
        }

        /// <summary>
        /// Brings in the stage's boss with all its parts, each on the speed its entry expects.
        /// The boss is 224 wide at x 800, so its right edge sits at the 1024 its code holds.
        /// </summary>
        void startBoss()
        {
            Texture2D head = Game.Content.Load<Texture2D>("images\\boss\\b2");
            Texture2D body = Game.Content.Load<Texture2D>("images\\boss\\b1");
            Texture2D spitter = Game.Content.Load<Texture2D>("images\\boss\\b3");
            if (currentLevel == 1)
            {
                boss = new Boss(head, body, spitter, poisonTexture, new Vector2(800, -50), new Point(224, 700), 0,
                    Vector2.Zero, "Boss1");
                boss.bpList.Add(bossPart("b2", new Vector2(720, 200), new Point(150, 150), new Point(1, 1), new Vector2(-1, 0), "Boss1 Head"));
                boss.bpList.Add(bossPart("b3", new Vector2(760, 80), new Point(60, 60), new Point(1, 1), new Vector2(-1, 0), "Boss1 Spitter"));
                boss.bpList.Add(bossPart("b4", new Vector2(760, 430), new Point(60, 60), new Point(4, 1), new Vector2(-1, 0), "Boss1 Eye"));
            }
            else if (currentLevel == 2)
            {
                boss = new Boss(head, body, spitter, poisonTexture, new Vector2(800, 30), new Point(224, 520), 0,
                    Vector2.Zero, "Boss2");
                boss.bpList.Add(bossPart("b6", new Vector2(830, 30), new Point(300, 520), new Point(1, 1), new Vector2(-1.5f, 0), "Boss2 Body"));
                boss.bpList.Add(bossPart("b7", new Vector2(800, 240), new Point(100, 100), new Point(4, 1), new Vector2(-1.5f, 0), "Boss2 Eye"));
            }
            else
            {
                boss = new Boss(head, body, spitter, poisonTexture, new Vector2(800, 30), new Point(224, 520), 0,
                    Vector2.Zero, "Boss3");
                boss.bpList.Add(bossPart("b8", new Vector2(800, 30), new Point(250, 520), new Point(1, 1), new Vector2(-0.25f, 0), "Boss3 Body"));
                boss.bpList.Add(bossPart("b9", new Vector2(640, 190), new Point(120, 120), new Point(1, 1), new Vector2(-0.5f, 0), "Boss3 Head"));
                boss.bpList.Add(bossPart("b10", new Vector2(700, 60), new Point(80, 80), new Point(1, 1), new Vector2(-0.5f, 0), "Boss3 Spitter Up"));
                boss.bpList.Add(bossPart("b10", new Vector2(700, 420), new Point(80, 80), new Point(1, 1), new Vector2(-0.5f, 0), "Boss3 Spitter Bottom"));
                boss.bpList.Add(bossPart("b11", new Vector2(860, 330), new Point(80, 80), new Point(1, 1), new Vector2(-0.5f, 0), "Boss3 Beamer"));
            }
        }

        void spawnEnemyBullet(Sprite shooter)
        {
            // From the shooter's left edge; the bullet is 10 high, so less 5 centres it on the
            // shooter.
            enemyBulletList.Add(new AutomatedSprite(enemyBulletTexture,
                shooter.position + new Vector2(0, shooter.GetHeight / 2 - 5), new Point(10, 10), 0,
                new Point(0, 0), new Point(1, 1), new Vector2(-5, 0), null, 0, 0));
        }

        /// <summary>
        /// The player is hit: the shield, if on, turns the damage into energy, and the screen flashes.
        /// </summary>
        void hitPlayer(float damage)
        {
            // The hit sound plays only when the player was not already hit, so steady contact does
            // not restart it each frame.
            if (!player.hit)
                game.PlayCue("hitSound");
            player.hit = true;
            player.processDamage(damage);
            game.playerHitAlert.activated = true;
        }

        bool vulnerable(Sprite target)
        {
            if (target is Enemy)
                return ((Enemy)target).vulnerable;
            if (target is Bosspart)
                return ((Bosspart)target).vulnerable;
            // Anything neither Enemy nor Bosspart is taken as a CrossHair; any other sprite type
            // throws here.
            return ((CrossHair)target).vulnerable;
        }

        void hurt(Sprite target, float damage)
        {
            if (vulnerable(target))
                target.healthValue -= damage;
        }

        /// <summary>
        /// Toxic tissue poisons an enemy unless it is tolerant; a boss part runs its own poison.
        /// </summary>
        void poison(Sprite target)
        {
            if (!vulnerable(target))
                return;
            Enemy enemy = target as Enemy;
            if (enemy != null && !enemy.poisonTolerant)
            {
                // A new hit restarts the poison from zero, at the player's poisonSustained as it
                // is now.
                enemy.poisoned = true;
                enemy.poisonCounter = 0;
                enemy.poisonDamage = player.poisonSustained;
            }
            if (target is Bosspart)
                ((Bosspart)target).poisoned = true;
        }

        /// <summary>
        /// Everything the player's weapons can hit: enemies, cross-hairs and boss parts, ghosts
        /// left out.
        /// </summary>
        List<Sprite> targets()
        {
            List<Sprite> list = new List<Sprite>(enemyList);
            list.AddRange(crossHairList);
            if (boss != null)
                list.AddRange(boss.bpList.FindAll(part => !part.ghost));
            return list;
        }

        void explode(Sprite target, int xpValue)
        {
            // 64 by 64, centred on the target.
            explosionList.Add(new Animation(explosionTexture, "explosion",
                target.position + new Vector2(target.GetWidth / 2 - 32, target.GetHeight / 2 - 32),
                new Point(64, 64), 0, new Point(0, 0), new Point(4, 1), Vector2.Zero, 60, "explosion", 0, 0));
            game.PlayCue("explosion");
            player.xp += xpValue;
        }

        /// <summary>
        /// An enemy killed: it explodes, the stage counts it, and every fifth kill drops a
        /// power-up, health and energy in turn.
        /// </summary>
        void killEnemy(Sprite enemy, int xpValue)
        {
            explode(enemy, xpValue);
            killedEnemies++;
            currentLevelHealth++;
            if (killedEnemies % 5 == 0)
            {
                // The fifth kill gives 1 (full energy), the tenth 0 (full health), and so on in
                // turn; the type also picks the sheet row.
                int type = (killedEnemies / 5) % 2;
                powerUpList.Add(new PowerUp(powerUpTexture, type, enemy.position, new Point(25, 25), 2,
                    new Point(0, type), new Point(2, 1), Vector2.Zero, 100, "powerUp", 0, 0));
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (game.currentGameState != Game1.GameState.InGame)
                return;
            Rectangle clientBounds = Game.Window.ClientBounds;

            // A stage starts with nothing left over from the one before.
            if (levelCount == 0)
                clearPlay();
            levelCount++;
            spawnSchedule();
            tutorialOn = currentLevel == 1;

            updateObstacles();
            // Set before the player moves this frame: the right edge, at half the height less 5.
            player.bulletPos = player.position + new Vector2(player.GetWidth, player.GetHeight / 2 - 5);
            player.Update(gameTime, clientBounds);
            // The state is checked again after the player's update; if play has ended, nothing
            // else moves, hits or counts this frame.
            if (game.currentGameState != Game1.GameState.InGame)
                return;
            playPlayerCues();

            updateEnemies(gameTime, clientBounds);
            updateBoss(gameTime, clientBounds);
            updateBullets(gameTime, clientBounds);
            updateBloodRay();
            // Runs after every weapon and contact, so a kill from any source this frame is counted
            // once.
            removeEnemies(clientBounds);

            for (int i = 0; i < powerUpList.Count; i++)
            {
                PowerUp powerUp = powerUpList[i];
                powerUp.Update(gameTime, clientBounds);
                if (powerUp.collisionRect.Intersects(player.collisionRect))
                {
                    if (powerUp.type == 0)
                        player.fullHealth = true;
                    else
                        player.fullEnergy = true;
                    game.PlayCue("powerUp");
                    powerUp.removeMe = true;
                }
            }
            powerUpList.RemoveAll(powerUp => powerUp.removeMe || powerUp.IsOutOfBounds(clientBounds));

            foreach (Animation explosion in explosionList)
                explosion.Update(gameTime, clientBounds);
            explosionList.RemoveAll(explosion => explosion.removeMe);

            if (currentLevel == 1 ? boss1Dead : currentLevel == 2 ? boss2Dead : boss3Dead)
            {
                endLevelCount++;
                // Equality fires endLevel once; endLevel leaves InGame, which stops this Update
                // from then on.
                if (endLevelCount == endLevelTime)
                    endLevel();
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Scrolls the obstacles and stops the player at them: a flag is set for each side where
        /// one step more would run into an obstacle the player is not already inside.
        /// </summary>
        void updateObstacles()
        {
            const int step = 6;
            Rectangle body = player.collisionRect;
            foreach (Tile tile in obstacleList)
            {
                // Tiles move with the background before the test, while the player's rectangle is
                // the one taken before the loop.
                tile.position.X += game.bgSpeed;
                Rectangle block = tile.collisionRect;
                // Already inside this tile sets no flag, so the player can still move out of it.
                if (block.Intersects(body))
                    continue;
                if (block.Intersects(new Rectangle(body.X, body.Y - step, body.Width, body.Height)))
                    player.cantGoUp = true;
                if (block.Intersects(new Rectangle(body.X, body.Y + step, body.Width, body.Height)))
                    player.cantGoDown = true;
                if (block.Intersects(new Rectangle(body.X - step, body.Y, body.Width, body.Height)))
                    player.cantGoLeft = true;
                if (block.Intersects(new Rectangle(body.X + step, body.Y, body.Width, body.Height)))
                    player.cantGoRight = true;
            }
        }

        void playPlayerCues()
        {
            if (playShieldSound)
                game.PlayCue("shieldOn");
            if (playShieldSoundOff)
                game.PlayCue("shieldOff");
            if (playSpeedSoundOn)
                game.PlayCue("speedOn");
            if (playSpeedSoundOff)
                game.PlayCue("speedOff");
            if (player.playLevelUpSound)
                game.PlayCue("levelUp");
            // Cleared after playing, so each request plays its cue once.
            playShieldSound = false;
            playShieldSoundOff = false;
            playSpeedSoundOn = false;
            playSpeedSoundOff = false;
            player.playLevelUpSound = false;
        }

        void updateEnemies(GameTime gameTime, Rectangle clientBounds)
        {
            foreach (Enemy enemy in enemyList)
            {
                enemy.Update(gameTime, clientBounds, player);
                if (enemy.poisoned)
                {
                    hurt(enemy, enemy.poisonDamage);
                    enemy.poisonAnimation.position = enemy.position +
                        new Vector2(enemy.GetWidth / 2 - 50, enemy.GetHeight / 2 - 50);
                    enemy.poisonAnimation.Update(gameTime, clientBounds);
                    enemy.poisonCounter++;
                    // Poison deals poisonDamage every frame, through hurt, so an invulnerable
                    // enemy loses nothing, for poisonDuration frames.
                    if (enemy.poisonCounter >= player.poisonDuration)
                    {
                        enemy.poisoned = false;
                        enemy.poisonCounter = 0;
                    }
                }
                if (enemy.createEnemyBullet)
                {
                    spawnEnemyBullet(enemy);
                    enemy.createEnemyBullet = false;
                }
                if (enemy.collisionRect.Intersects(player.collisionRect))
                {
                    // A laser only burns while its beam is on.
                    if (enemy.enemyType != "LASER1" || enemy.laserOnline)
                        hitPlayer(enemy.meleeDamage);
                    // With the shield on, contact hurts the enemy too; the player still takes the
                    // hit.
                    if (player.shieldActive)
                        hurt(enemy, player.meleeDamage);
                }
            }
            foreach (CrossHair crossHair in crossHairList)
            {
                crossHair.Update(gameTime, clientBounds, player);
                if (crossHair.collisionRect.Intersects(player.collisionRect))
                {
                    hitPlayer(crossHair.meleeDamage);
                    if (player.shieldActive)
                        hurt(crossHair, player.meleeDamage);
                }
            }
        }

        /// <summary>
        /// Removes the dead and the gone; run after every weapon has hit.
        /// </summary>
        void removeEnemies(Rectangle clientBounds)
        {
            // Backwards, so RemoveAt does not shift the entries still to be checked.
            for (int i = enemyList.Count - 1; i >= 0; i--)
            {
                Enemy enemy = enemyList[i];
                // Health is checked before removeMe and the edge, so an enemy that dies as it
                // leaves counts as killed. A kill adds to both counters, an escape only to
                // currentLevelHealth.
                if (enemy.healthValue <= 0)
                    killEnemy(enemy, enemy.xpValue);
                else if (enemy.removeMe || enemy.IsOutOfBounds(clientBounds))
                    currentLevelHealth++;
                else
                    continue;
                enemyList.RemoveAt(i);
            }
            // Cross-hairs leave the list only when killed.
            for (int i = crossHairList.Count - 1; i >= 0; i--)
            {
                if (crossHairList[i].healthValue > 0)
                    continue;
                killEnemy(crossHairList[i], crossHairList[i].xpValue);
                crossHairList.RemoveAt(i);
            }
            if (boss == null)
                return;
            for (int i = boss.bpList.Count - 1; i >= 0; i--)
            {
                Bosspart part = boss.bpList[i];
                // A part goes when it dies while vulnerable (it explodes) or when it asks to; an
                // invulnerable part at zero health stays.
                if (part.vulnerable && part.healthValue <= 0)
                    explode(part, part.xpValue);
                else if (!part.removeMe)
                    continue;
                boss.bpList.RemoveAt(i);
            }
            // The boss is dead once no vulnerable part is left; its other parts go with it.
            if (!boss.bpList.Exists(part => part.vulnerable))
            {
                if (currentLevel == 1)
                    boss1Dead = true;
                else if (currentLevel == 2)
                    boss2Dead = true;
                else
                    boss3Dead = true;
                boss = null;
                stopCue(ref boss1RayCue);
                stopCue(ref boss2LoopCue);
                stopStageMusic();
            }
        }

        void updateBoss(GameTime gameTime, Rectangle clientBounds)
        {
            if (boss == null)
                return;
            boss.Update(gameTime, clientBounds, player);
            // Parts made this frame wait here and join bpList after the loop, since adding to a
            // list during its foreach throws.
            List<Bosspart> newParts = new List<Bosspart>();
            foreach (Bosspart part in boss.bpList)
            {
                if (part.createEnemyBullet)
                {
                    spawnEnemyBullet(part);
                    part.createEnemyBullet = false;
                }
                if (part.createBoss1Ray)
                    newParts.Add(bossPart("b5", part.position + new Vector2(-700, 55), new Point(700, 40),
                        new Point(1, 1), Vector2.Zero, "Boss1 Ray"));
                if (part.createBoss3Ray)
                {
                    newParts.Add(bossPart("b12", part.position + new Vector2(-700, 25), new Point(700, 30),
                        new Point(1, 1), Vector2.Zero, "Boss3 Ray"));
                    part.createBoss3Ray = false;
                }
                // The Beamer fires every five seconds once it is in place.
                if (part.beamerReady && levelCount % 300 == 0)
                    part.beamerOnline = true;
                if (part.playBoss1Scream)
                {
                    game.PlayCue("boss1Scream");
                    part.playBoss1Scream = false;
                }
                if (part.bossType == "Boss1 Head")
                {
                    // Only the Head's flag runs the ray loop: on keeps it playing, off stops it.
                    if (part.playBoss1RaySound)
                        keepCue(ref boss1RayCue, "boss1Ray");
                    else
                        stopCue(ref boss1RayCue);
                }
                if (part.playBoss2Loop)
                {
                    keepCue(ref boss2LoopCue, "boss2Loop");
                    part.playBoss2Loop = false;
                }
                if (part.collisionRect.Intersects(player.collisionRect))
                {
                    hitPlayer(part.meleeDamage);
                    // A ghost part still hurts the player on contact but takes no shield damage.
                    if (player.shieldActive && !part.ghost)
                        hurt(part, player.meleeDamage);
                }
            }
            boss.bpList.AddRange(newParts);
        }

        void updateBullets(GameTime gameTime, Rectangle clientBounds)
        {
            // Taken once, before any bullet moves, so a target killed by a blood bullet still
            // stops toxic tissue this frame; the dead are removed only in removeEnemies.
            List<Sprite> hittable = targets();
            updatePlayerBullets(boneBulletList, hittable, false, gameTime, clientBounds);
            updatePlayerBullets(poisonBulletList, hittable, true, gameTime, clientBounds);
            foreach (AutomatedSprite bullet in enemyBulletList)
            {
                bullet.Update(gameTime, clientBounds);
                if (bullet.collisionRect.Intersects(player.collisionRect))
                {
                    hitPlayer(enemyBulletDamage);
                    // Moved far left so the edge test below removes it and it hits no more.
                    bullet.position.X = -1000;
                }
            }
            // A bullet that hit something is moved off screen, so it goes with the ones that left.
            boneBulletList.RemoveAll(bullet => bullet.position.X > 800);
            // Toxic tissue can spread up or down, so it also goes past the top or bottom.
            poisonBulletList.RemoveAll(bullet => bullet.position.X > 800 || bullet.position.Y < 0 || bullet.position.Y > 600);
            enemyBulletList.RemoveAll(bullet => bullet.IsOutOfBounds(clientBounds));
        }

        /// <summary>
        /// Moves the player's bullets: blood bullets deal bbDamage times the damage modifier,
        /// toxic tissue ptDamage and its poison.
        /// </summary>
        void updatePlayerBullets(List<AutomatedSprite> bullets, List<Sprite> hittable, bool toxic,
            GameTime gameTime, Rectangle clientBounds)
        {
            foreach (AutomatedSprite bullet in bullets)
            {
                bullet.Update(gameTime, clientBounds);
                // Each bullet hits at most one target, the first that touches it: enemies, then
                // cross-hairs, then boss parts.
                Sprite target = hittable.Find(t => t.collisionRect.Intersects(bullet.collisionRect));
                if (target == null)
                    continue;
                if (toxic)
                {
                    hurt(target, player.ptDamage);
                    poison(target);
                }
                else
                    hurt(target, player.bbDamage * player.damageModifier);
                // Past x 800, so the removal below takes it.
                bullet.position.X = 1000;
            }
        }

        /// <summary>
        /// While Q is held the ray runs from the player to the right edge, hurting all it touches
        /// and draining the player's health.
        /// </summary>
        void updateBloodRay()
        {
            if (player.bloodRayIsOn)
            {
                // From the player's right edge, 10 high about its middle, 800 long.
                bloodRayRect = new Rectangle(player.GetPositionX + player.GetWidth,
                    player.GetPositionY + player.GetHeight / 2 - 5, 800, 10);
                foreach (Sprite target in targets())
                    if (target.collisionRect.Intersects(bloodRayRect))
                        hurt(target, player.brDamage * player.damageModifier);
                // The drain is taken every frame the ray is on.
                player.healthValue -= player.brDrain;
                keepCue(ref bloodRayCue, "bloodRay");
            }
            else
                stopCue(ref bloodRayCue);
        }

        /// <summary>
        /// Scores the stage: tissue damage as a whole percentage, and the pathology from the
        /// malignant and benign points.
        /// </summary>
        void endLevel()
        {
            // Whole percent, rounded down: 7 killed of 9 lost gives 77. With nothing lost the
            // score is 0 rather than a division by zero.
            int score = currentLevelHealth == 0 ? 0 : killedEnemies * 100 / currentLevelHealth;
            if (currentLevel == 1)
                level1Score = score;
            else if (currentLevel == 2)
                level2Score = score;
            else
                level3Score = score;
            // Averaged over all three stages, with 0 for any stage not yet scored: 90 on stage 1
            // alone gives 30.
            endScore = (level1Score + level2Score + level3Score) / 3;

            if (player.malignant > player.benign)
                pathology = "MALIGNANT";
            else if (player.malignant < player.benign)
                pathology = "BENIGN";
            else
                pathology = "PRE-MALIGNANT";
            game.currentGameState = Game1.GameState.EndOfLevel;
        }

        public override void Draw(GameTime gameTime)
        {
            // Drawing follows playOnScreen, not the game state, so play can stay drawn while
            // Update does nothing.
            if (!game.playOnScreen)
                return;
            // Later draws lie on top: the player over bullets, explosions over everything.
            spriteBatch.Begin();
            foreach (Tile tile in obstacleList)
                tile.Draw(gameTime, spriteBatch);
            foreach (PowerUp powerUp in powerUpList)
                powerUp.Draw(gameTime, spriteBatch);
            foreach (Enemy enemy in enemyList)
            {
                enemy.Draw(gameTime, spriteBatch);
                if (enemy.poisoned)
                    enemy.poisonAnimation.Draw(gameTime, spriteBatch);
            }
            foreach (CrossHair crossHair in crossHairList)
                crossHair.Draw(gameTime, spriteBatch);
            if (boss != null)
                boss.Draw(gameTime, spriteBatch);
            foreach (AutomatedSprite bullet in enemyBulletList)
                bullet.Draw(gameTime, spriteBatch);
            foreach (AutomatedSprite bullet in boneBulletList)
                bullet.Draw(gameTime, spriteBatch);
            foreach (AutomatedSprite bullet in poisonBulletList)
                bullet.Draw(gameTime, spriteBatch);
            if (player.bloodRayIsOn)
                spriteBatch.Draw(rayTexture, bloodRayRect, Color.White);
            player.Draw(gameTime, spriteBatch);
            foreach (Animation explosion in explosionList)
                explosion.Draw(gameTime, spriteBatch);
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
