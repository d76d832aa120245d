using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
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
