/*
 * Drives the shared game through its menus and stage 1 by key presses alone, checking the state
 * each key leads to. Each test begins from MainMenu or Stage1, which reset the game and the menu
 * before any keys are pressed.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Prognosis.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        readonly GameFixture game;

        public MenuTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void MainMenuOpensInAn800By600WindowWithIntroMusicAndMovingBackdrop()
        {
            // Captured by the fixture right after the game's first frame, before any test reset
            // it, so this checks the real startup.
            Assert.True(game.IntroPlayingAtStart);
            game.MainMenu();
            Assert.Equal(800, game.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(600, game.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            // The menu backdrop scrolls left by one pixel each frame.
            float x = game.Game.gameMenu.menuScroll1.position.X;
            game.Frame();
            Assert.Equal(x - 1, game.Game.gameMenu.menuScroll1.position.X);
        }

        [Fact]
        public void ControlsShowsTheKeysAndSpaceReturns()
        {
            game.MainMenu();
            // From PLAY, one Down selects the controls entry.
            game.Press(Keys.Down);
            game.Press(Keys.Space);
            Assert.Equal(Game1.GameState.Instructions, game.Game.currentGameState);
            game.Press(Keys.Space);
            Assert.Equal(Game1.GameState.Start, game.Game.currentGameState);
        }

        [Fact]
        public void QuitEndsTheProgram()
        {
            game.MainMenu();
            // Two Downs from PLAY reach the quit entry.
            game.Press(Keys.Down);
            game.Press(Keys.Down);
            game.Press(Keys.Space);
            Assert.True(game.TakeExit());
        }

        [Fact]
        public void PlayStepsThroughTheIntroIntoStageOne()
        {
            game.MainMenu();
            // The first Space starts the intro from PLAY, three more step it on to BeginLevel, and
            // a fourth starts play.
            game.Press(Keys.Space);
            for (int i = 0; i < 3; i++)
                game.Press(Keys.Space);
            Assert.Equal(Game1.GameState.BeginLevel, game.Game.currentGameState);
            game.Press(Keys.Space);
            Assert.Equal(Game1.GameState.InGame, game.Game.currentGameState);
            Assert.True(game.Game.gameMenu.trackCue.IsPlaying);
            Assert.Equal(100, game.Player.position.X);
            Assert.Equal(225, game.Player.position.Y);

            // The player moves 3 pixels a frame, so 10 frames take it from 100 to 130; a hundred
            // frames left would be 300 pixels, so stopping at 45 shows the left limit holds.
            game.Frames(10, Keys.Right);
            Assert.Equal(130, game.Player.position.X);
            game.Frames(100, Keys.Left);
            Assert.Equal(45, game.Player.position.X);
            game.Press(Keys.E);
            Assert.True(game.Player.bulletsActive);
        }

        [Fact]
        public void EscapePausesPlayAndContinueResumes()
        {
            game.Stage1();
            game.Press(Keys.Escape);
            Assert.Equal(Game1.GameState.Paused, game.Game.currentGameState);
            float x = game.Player.position.X;
            // While paused, held keys do not move the player; Space on the pause menu resumes.
            game.Frames(10, Keys.Right);
            Assert.Equal(x, game.Player.position.X);
            game.Press(Keys.Space);
            Assert.Equal(Game1.GameState.InGame, game.Game.currentGameState);
            game.Frames(10, Keys.Right);
            Assert.True(game.Player.position.X > x);
        }

        [Fact]
        public void SkillScreenSpendsAPointOnTheSelectedSkill()
        {
            game.Stage1();
            game.Press(Keys.Tab);
            Assert.Equal(Game1.GameState.CharScreen, game.Game.currentGameState);
            // The point is given directly; Down then Space spends it on blood ray, raising its
            // level to 2 and malignant to 1.
            game.Player.skillPoints = 1;
            game.Press(Keys.Down);
            game.Press(Keys.Space);
            Assert.Equal(2, game.Player.bloodRayLevel);
            Assert.Equal(1, game.Player.malignant);
            Assert.Equal(0, game.Player.skillPoints);
            game.Press(Keys.Tab);
            Assert.Equal(Game1.GameState.InGame, game.Game.currentGameState);

            // Weapons raised while their cooldowns are past the new, shorter rates still fire.
            game.Press(Keys.E);
            // E and W switch on the two weapons raised below.
            game.Press(Keys.W);
            game.Press(Keys.Tab);
            game.Player.bbShootCount = 17;
            game.Player.ptShootCount = 49;
            game.Player.skillPoints = 2;
            game.Press(Keys.Up);
            game.Press(Keys.Space);
            game.Press(Keys.Down);
            game.Press(Keys.Down);
            game.Press(Keys.Space);
            Assert.Equal(2, game.Player.bulletsLevel);
            Assert.Equal(2, game.Player.poisonTeethLevel);
            // Emptying the lists means any bullet found after five frames with no keys held was
            // fired at the new rates.
            game.Sprites.boneBulletList.Clear();
            game.Sprites.poisonBulletList.Clear();
            game.Press(Keys.Tab);
            game.Frames(5);
            Assert.NotEmpty(game.Sprites.boneBulletList);
            Assert.NotEmpty(game.Sprites.poisonBulletList);
        }
    }
}
