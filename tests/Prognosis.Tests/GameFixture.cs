using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Prognosis;
using Xunit;

namespace Prognosis.Tests
{
    /// <summary>
    /// One real Game1 for the whole run, started by RunOneFrame under Xvfb with OpenAL's null
    /// device. Frames then run through the game's own Update and Draw with the keys given.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public Game1 Game;
        public bool IntroPlayingAtStart;
        static readonly MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys",
            BindingFlags.NonPublic | BindingFlags.Static);
        static readonly MethodInfo update = typeof(Game1).GetMethod("Update",
            BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly MethodInfo draw = typeof(Game1).GetMethod("Draw",
            BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly FieldInfo shouldExit = typeof(Microsoft.Xna.Framework.Game).GetField("_shouldExit",
            BindingFlags.NonPublic | BindingFlags.Instance);
        readonly GameTime gameTime = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

        public GameFixture()
        {
            Game = new Game1();
            Game.RunOneFrame();
            IntroPlayingAtStart = Game.introCue.IsPlaying;
        }

        public SpriteManager Sprites { get { return Game.spriteManager; } }
        public UserControlledSprite Player { get { return Game.spriteManager.player; } }

        /// <summary>
        /// One frame with these keys held.
        /// </summary>
        public void Frame(params Keys[] keys)
        {
            setKeys.Invoke(null, new object[] { new List<Keys>(keys) });
            // Game.Tick does this before Update: finished sounds go back to the pool.
            FrameworkDispatcher.Update();
            update.Invoke(Game, new object[] { gameTime });
            draw.Invoke(Game, new object[] { gameTime });
        }

        public void Frames(int count, params Keys[] keys)
        {
            for (int i = 0; i < count; i++)
                Frame(keys);
        }

        /// <summary>
        /// A key pressed for one frame and let go the next.
        /// </summary>
        public void Press(Keys key)
        {
            Frame(key);
            Frame();
        }

        /// <summary>
        /// Whether Exit has been asked for; taking the answer clears the request, so the shared
        /// game keeps running.
        /// </summary>
        public bool TakeExit()
        {
            bool asked = (bool)shouldExit.GetValue(Game);
            shouldExit.SetValue(Game, false);
            return asked;
        }

        /// <summary>
        /// The main menu of a new game, past its intro delay, with PLAY selected.
        /// </summary>
        public void MainMenu()
        {
            Game.bigReset();
            Game.gameMenu.reset();
            Game.currentGameState = Game1.GameState.Start;
            Frames(160);
            Player.hit = false;
            Press(Keys.Up);
            Press(Keys.Up);
        }

        /// <summary>
        /// Stage 1 in play, started from the main menu through its intro.
        /// </summary>
        public void Stage1()
        {
            MainMenu();
            Press(Keys.Space);
            for (int i = 0; i < 4; i++)
                Press(Keys.Space);
        }

        /// <summary>
        /// Stage 1 past its schedule, with nothing in play, the player at (100, 225).
        /// </summary>
        public void QuietStage()
        {
            Stage1();
            Sprites.levelCount = 8000;
            Sprites.enemyList.Clear();
        }

        /// <summary>
        /// Brings the current stage's boss in, as its schedule does at frame 7200.
        /// </summary>
        public Boss Boss()
        {
            Sprites.levelCount = 7199;
            Frame();
            return Sprites.boss;
        }

        /// <summary>
        /// Destroys the boss's vulnerable parts and waits out the level-end delay.
        /// </summary>
        public void KillBoss()
        {
            foreach (Bosspart part in Sprites.boss.bpList)
                if (part.vulnerable)
                    part.healthValue = 0;
            Frames(180);
        }

        /// <summary>
        /// An enemy put in play; an unknown type stands still with the health given.
        /// </summary>
        public Enemy Target(string type, Vector2 position, int health)
        {
            Enemy enemy = new Enemy(Game.Content.Load<Texture2D>("images\\enemy\\e7"),
                Game.Content.Load<Texture2D>("images\\other\\o6"), position, new Point(40, 40), 0,
                new Point(0, 0), new Point(1, 1), Vector2.Zero, 100, "hitSound", 0, health, type);
            Sprites.enemyList.Add(enemy);
            return enemy;
        }

        /// <summary>
        /// The text a private TextField of GameMenu shows.
        /// </summary>
        public string MenuText(string field)
        {
            object textField = typeof(GameMenu).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(Game.gameMenu);
            return ((TextField)textField).text;
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
