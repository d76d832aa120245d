/*
 * Drives the shared game fixture through stages two and three, obstacle collisions, the exploding
 * cell and the end of the game. The helper below moves from the level-end screen into the next
 * stage by pressing Space, checks that stage's scroll speed and obstacle tiles, and then plays it
 * while gathering the enemy types that appear. The remaining tests each start from QuietStage and
 * change single fields before stepping frames.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Prognosis.Tests
{
    [Collection("Game")]
    public class StageTests
    {
        readonly GameFixture game;

        public StageTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Plays the first round of the stage that the level-end screen leads to, and names the
        /// enemy types it brought.
        /// </summary>
        HashSet<string> playNextStage(string[] map, float bgSpeed)
        {
            game.Game.currentGameState = Game1.GameState.EndOfLevel;
            // Four Space presses on the level-end screen must lead back into play.
            for (int i = 0; i < 4; i++)
                game.Press(Keys.Space);
            Assert.Equal(Game1.GameState.InGame, game.Game.currentGameState);
            Assert.Equal(bgSpeed, game.Game.bgSpeed);
            // Every '#' cell in the map's rows becomes exactly one obstacle tile.
            Assert.Equal(string.Concat(map).Count(cell => cell == '#'), game.Sprites.obstacleList.Count);
            Tile tile = game.Sprites.obstacleList[0];
            float x = tile.position.X;
            game.Frame();
            // Each frame moves every tile by bgSpeed along X. With -0.4, X falls by 0.4 per frame.
            Assert.Equal(x + bgSpeed, tile.position.X, 3);

            HashSet<string> seen = new HashSet<string>();
            for (int i = 0; i < 2300; i++)
            {
                game.Player.healthValue = game.Player.maxHealthValue;
                game.Frame();
                foreach (Enemy enemy in game.Sprites.enemyList)
                    seen.Add(enemy.enemyType);
                // The crosshair list is recorded under the name "CROSSHAIR" so that it can be
                // checked together with the enemy types.
                if (game.Sprites.crossHairList.Count > 0)
                    seen.Add("CROSSHAIR");
            }
            return seen;
        }

        [Fact]
        public void StagesTwoAndThreeScrollTheirObstaclesAndBringTheirEnemies()
        {
            game.QuietStage();
            // The first call takes the game from the quiet stage to stage two, and the second to
            // stage three. The required types only have to appear somewhere across both stages.
            HashSet<string> seen = playNextStage(game.Sprites.obstacleLevel2, -0.4f);
            seen.UnionWith(playNextStage(game.Sprites.obstacleLevel3, -0.05f));
            Assert.Subset(seen, new HashSet<string> { "SPITTER2", "BONEHEADSHIELD", "BONEHEADBRAIN",
                "BIGFLESH1", "LASER1", "LASER2", "EXPLODINGCELL", "CROSSHAIR" });
        }

        [Fact]
        public void ObstaclesStopThePlayerOnlyOnTheirSide()
        {
            game.QuietStage();
            // With scrolling stopped, the single tile in the map stays in place while the player
            // pushes against it.
            game.Game.bgSpeed = 0;
            game.Sprites.prepareObstacleTiles(new[] { "....#" }, 5, 1);
            game.Player.position = new Vector2(100, 30);
            // Holding Right for ten frames leaves X at 100, but holding Down moves Y from 30 to
            // 60. So the tile blocks movement only from the side it stands on.
            game.Frames(10, Keys.Right);
            Assert.Equal(100, game.Player.position.X);
            game.Frames(10, Keys.Down);
            Assert.Equal(60, game.Player.position.Y);
        }

        [Fact]
        public void AnExplodingCellBurstsWhenWornDown()
        {
            game.QuietStage();
            Enemy cell = game.Target("EXPLODINGCELL", new Vector2(400, 300), 0);
            Assert.Equal(200, cell.healthValue);
            // Health of 14 is still above zero, yet one frame removes the cell and leaves one
            // explosion.
            cell.healthValue = 14;
            game.Frame();
            Assert.Empty(game.Sprites.enemyList);
            Assert.Single(game.Sprites.explosionList);
        }

        [Fact]
        public void EndOfGameShowsTotalDamageAndPrognosisThenTheCreditsEndTheProgram()
        {
            game.QuietStage();
            game.Sprites.currentLevel = 3;
            game.Sprites.level1Score = 60;
            game.Sprites.level2Score = 30;
            game.Sprites.killedEnemies = 1;
            game.Sprites.currentLevelHealth = 2;
            game.Player.benign = 2;
            game.Boss();
            game.KillBoss();
            // These stage scores, the kill count, the level health and the benign value together
            // give an end score of 46, which the end message shows as a percentage.
            Assert.Equal(46, game.Sprites.endScore);

            game.Press(Keys.Space);
            Assert.Equal(Game1.GameState.EndOfGame, game.Game.currentGameState);
            Assert.Equal("TOTAL TISSUE DAMAGE: 46%\nPROGNOSIS: PATIENT WILL SURVIVE", game.MenuText("endGameMessage"));

            game.Press(Keys.Space);
            Assert.Equal(Game1.GameState.GoodbyeScreen, game.Game.currentGameState);
            Assert.True(game.Game.endCue.IsPlaying);
            // The program has not exited after 4100 frames of credits but has after 4300.
            game.Frames(4100);
            Assert.False(game.TakeExit());
            game.Frames(200);
            Assert.True(game.TakeExit());
        }
    }
}
