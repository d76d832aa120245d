/*
 * Brings each stage's boss in by jumping the stage schedule to its boss frame, then checks the
 * parts it brings, that it fires and adds a ray, how killing it ends the level, and what the
 * level-end screen and next intro show.
 */
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Prognosis.Tests
{
    [Collection("Game")]
    public class BossTests
    {
        readonly GameFixture game;

        public BossTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Part types in bpList order, so the asserts check both which parts exist and the order
        /// they are in.
        /// </summary>
        string[] parts(Boss boss)
        {
            return boss.bpList.Select(part => part.bossType).ToArray();
        }

        [Fact]
        public void EachBossComesWithAllItsPartsWhichFightUntilItsVulnerablePartsAreGone()
        {
            game.QuietStage();
            Boss boss = game.Boss();
            Assert.Equal(new[] { "Boss1 Body", "Boss1 Head", "Boss1 Spitter", "Boss1 Eye" }, parts(boss));
            Bosspart head = boss.bpList[1];
            Assert.Equal(1000, head.healthValue);
            bool shot = false;
            // Health is refilled every frame so the player lives through all 520 frames; shot
            // records whether any enemy bullet was in play at any of them.
            for (int i = 0; i < 520; i++)
            {
                game.Player.healthValue = game.Player.maxHealthValue;
                game.Frame();
                shot |= game.Sprites.enemyBulletList.Count > 0;
            }
            Assert.Equal(720 - 200, head.position.X);
            Assert.True(shot);
            Assert.Contains("Boss1 Ray", parts(boss));

            game.Player.healthValue = game.Player.maxHealthValue;
            game.KillBoss();
            Assert.True(game.Sprites.boss1Dead);
            Assert.Null(game.Sprites.boss);
            Assert.False(game.Game.gameMenu.trackCue.IsPlaying);
            Assert.Equal(Game1.GameState.EndOfLevel, game.Game.currentGameState);

            // Stage 2 is set by hand rather than reached through the level-end screen; Boss()
            // moves the schedule to the boss frame itself.
            game.Sprites.currentLevel = 2;
            game.Sprites.levelCount = 0;
            game.Game.currentGameState = Game1.GameState.InGame;
            Assert.Equal(new[] { "Boss2 Body", "Boss2 Eye" }, parts(game.Boss()));

            game.Sprites.currentLevel = 3;
            boss = game.Boss();
            Assert.Equal(new[] { "Boss3 Body", "Boss3 Head", "Boss3 Spitter Up", "Boss3 Spitter Bottom",
                "Boss3 Beamer" }, parts(boss));
            Bosspart ray = null;
            // Waits at most 700 frames for the stage 3 boss to add its ray part; if none appears,
            // ray stays null and the assert below throws.
            for (int i = 0; i < 700 && ray == null; i++)
            {
                game.Player.healthValue = game.Player.maxHealthValue;
                game.Frame();
                ray = boss.bpList.Find(part => part.bossType == "Boss3 Ray");
            }
            Assert.True(ray.ghost);
        }

        [Fact]
        public void LevelEndShowsTissueDamageAndTheNextIntroFollowsTheBalance()
        {
            game.QuietStage();
            // These values give the pinned text: 3 kills against 4 level health show 75%, and
            // malignant 2 over benign 1 shows MALIGNANT.
            game.Sprites.killedEnemies = 3;
            game.Sprites.currentLevelHealth = 4;
            game.Player.malignant = 2;
            game.Player.benign = 1;
            game.Boss();
            game.KillBoss();
            game.Frame();
            Assert.Equal("TISSUE DAMAGE: 75%\nPATHOLOGY: MALIGNANT\nPRESS SPACE TO PROCEED",
                game.Game.gameMenu.levelEndMessage.text);

            game.Press(Keys.Space);
            Assert.Equal(Game1.GameState.BeginLevel2, game.Game.currentGameState);
            Assert.StartsWith("'FROM WHAT I HAVE GATHERED", game.MenuText("stageMessage"));
        }
    }
}
