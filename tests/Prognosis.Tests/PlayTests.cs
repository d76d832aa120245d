/*
 * Plays stage one and single scenes through the shared game fixture, checking enemy waves, weapon
 * damage, contact and shield damage, kills and experience, and the game-over menu. Each test first
 * resets the fixture with Stage1 or QuietStage, then drives it with simulated key presses and
 * whole frames, reading the live sprite, player and game state between frames. Because every test
 * changes the same game object, each one sets up the state it needs itself.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Prognosis.Tests
{
    /// <summary>
    /// xUnit does not run tests that belong to the same named collection in parallel, so these
    /// tests never step the shared game at the same time.
    /// </summary>
    [Collection("Game")]
    public class PlayTests
    {
        readonly GameFixture game;

        public PlayTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void StageOneBringsEachOfItsEnemyTypesAndTheyShootAndThreeQuartersOfThemGiveALevel()
        {
            game.Stage1();
            HashSet<Enemy> brought = new HashSet<Enemy>();
            bool shot = false;
            // The cap of 7300 leaves room beyond 7200 frames, so in practice the loop stops when
            // the boss appears, and the assertion below requires that to happen at frame 7200.
            // Health is refilled every frame so that dying cannot cut the stage short.
            for (int i = 0; i < 7300 && game.Sprites.boss == null; i++)
            {
                game.Player.healthValue = game.Player.maxHealthValue;
                game.Frame();
                brought.UnionWith(game.Sprites.enemyList);
                shot |= game.Sprites.enemyBulletList.Count > 0;
            }
            Assert.Equal(7200, game.Sprites.levelCount);
            Assert.Equal(new[] { "BLOB", "EYE", "FETUS", "SPITTER1", "TOOTH1", "WORM1", "WORM2" },
                brought.Select(enemy => enemy.enemyType).Distinct().OrderBy(type => type));
            // Every distinct enemy is counted once, because the set holds each instance only once
            // across frames, and three quarters of their combined experience must still reach the
            // next level.
            Assert.True(brought.Sum(enemy => enemy.xpValue) * 3 / 4 >= game.Player.nextLevelAt);
            Assert.True(shot);
            Assert.True(game.Sprites.tutorialOn);
        }

        [Fact]
        public void WeaponsHurtWhatTheyHitAtTheirOwnRates()
        {
            game.QuietStage();
            Enemy target = game.Target("TARGET", new Vector2(400, 220), 1000);

            game.Press(Keys.E);
            // Waits for the first hit. A hit with E costs 4 health, taking 1000 down to 996.
            for (int i = 0; i < 100 && target.healthValue == 1000; i++)
                game.Frame();
            Assert.Equal(996, target.healthValue);
            game.Press(Keys.E);
            game.Frames(60);

            // The target's health is read before both Q frames, but the player's only after the
            // first. So the target's drop of 0.2 covers two frames and the player's cost of 0.3
            // covers one frame.
            float health = target.healthValue;
            game.Frame(Keys.Q);
            float player = game.Player.healthValue;
            game.Frame(Keys.Q);
            Assert.Equal(health - 0.2f, target.healthValue, 3);
            Assert.Equal(player - 0.3f, game.Player.healthValue, 3);
            game.Frame();

            health = target.healthValue;
            game.Press(Keys.W);
            for (int i = 0; i < 100 && target.healthValue == health; i++)
                game.Frame();
            Assert.Equal(health - 2, target.healthValue, 3);
            Assert.True(target.poisoned);
            // One more frame takes a further 0.1 from the poisoned target, for 2.1 in total.
            game.Frame();
            Assert.Equal(health - 2.1f, target.healthValue, 3);

            // Passing 0 leaves the type's own starting health, which the loop below expects to be
            // 800. The old target is removed so that shots reach this enemy, and this enemy takes
            // damage without being poisoned.
            Enemy tolerant = game.Target("BONEHEADSHIELD", new Vector2(400, 220), 0);
            game.Sprites.enemyList.Remove(target);
            for (int i = 0; i < 100 && tolerant.healthValue == 800; i++)
                game.Frame();
            Assert.True(tolerant.healthValue < 800);
            Assert.False(tolerant.poisoned);
            game.Press(Keys.W);
        }

        [Fact]
        public void ContactHurtsThroughTheShieldAndLasersOnlyWhenOn()
        {
            game.QuietStage();
            Enemy enemy = game.Target("TARGET", game.Player.position, 100);
            float health = game.Player.healthValue;
            // Sitting on the player's position, one frame of contact costs the player 0.1. It also
            // sets the hit flag and the hit alert's noise.
            game.Frame();
            Assert.Equal(health - 0.1f, game.Player.healthValue, 3);
            Assert.True(game.Player.hit);
            Assert.True(game.Game.playerHitAlert.noiseStrength > 0);

            game.Press(Keys.D);
            health = game.Player.healthValue;
            float enemyHealth = enemy.healthValue;
            float energy = game.Player.energy;
            // With D held, the player's health does not change, energy is spent, and the enemy in
            // contact loses 0.5.
            game.Frame();
            Assert.Equal(health, game.Player.healthValue);
            Assert.True(game.Player.energy < energy);
            Assert.Equal(enemyHealth - 0.5f, enemy.healthValue, 3);
            game.Press(Keys.D);

            game.Sprites.enemyList.Clear();
            Enemy laser = game.Target("LASER1", game.Player.position, 250);
            laser.laserOnline = false;
            health = game.Player.healthValue;
            // With laserOnline false the laser does no harm. One frame with it on costs 5.
            game.Frame();
            Assert.Equal(health, game.Player.healthValue);
            laser.laserOnline = true;
            game.Frame();
            Assert.Equal(health - 5, game.Player.healthValue, 3);
        }

        [Fact]
        public void KillsGiveExperienceAndEveryFifthDropsAPowerUpThatRefills()
        {
            game.QuietStage();
            // Starting the count at 4 makes this kill the fifth. A health of 0 removes the worm on
            // the next frame, leaves one explosion, adds 25 experience and drops a type 1
            // power-up.
            game.Sprites.killedEnemies = 4;
            float xp = game.Player.xp;
            Enemy worm = game.Target("WORM1", new Vector2(400, 400), 10);
            worm.healthValue = 0;
            game.Frame();
            Assert.Empty(game.Sprites.enemyList);
            Assert.Single(game.Sprites.explosionList);
            Assert.Equal(xp + 25, game.Player.xp);
            Assert.Equal(5, game.Sprites.killedEnemies);
            PowerUp powerUp = Assert.Single(game.Sprites.powerUpList);
            Assert.Equal(1, powerUp.type);

            game.Player.energy = 10;
            // Placing the player 10 units up and to the left of the power-up lets it be collected
            // within two frames, which raises energy from 10 to at least 15.
            game.Player.position = powerUp.position - new Vector2(10, 10);
            game.Frames(2);
            Assert.Empty(game.Sprites.powerUpList);
            Assert.True(game.Player.energy >= 15);
        }

        [Fact]
        public void EnoughExperienceRaisesTheLevelAndGivesASkillPoint()
        {
            game.QuietStage();
            // Ten experience short of the next level, the worm's reward is enough to reach level 2
            // and earn one skill point.
            game.Player.xp = game.Player.nextLevelAt - 10;
            game.Target("WORM1", new Vector2(400, 400), 10).healthValue = 0;
            game.Frames(2);
            Assert.Equal(2, game.Player.level);
            Assert.Equal(1, game.Player.skillPoints);
        }

        [Fact]
        public void DeathGivesGameOverWhereContinueRestartsTheStageAndQuitStartsAnew()
        {
            game.Stage1();
            game.Frames(100);
            game.Player.xp = 500;
            game.Player.healthValue = -1;
            game.Frame();
            Assert.Equal(Game1.GameState.GameOver, game.Game.currentGameState);
            Assert.False(game.Game.gameMenu.trackCue.IsPlaying);

            // Up then Space chooses continue. The stage restarts with experience back at 1, full
            // health, no enemies and the level counter near zero, and the music plays again.
            game.Press(Keys.Up);
            game.Press(Keys.Space);
            Assert.Equal(Game1.GameState.InGame, game.Game.currentGameState);
            Assert.Equal(1, game.Player.xp);
            Assert.Equal(game.Player.maxHealthValue, game.Player.healthValue);
            Assert.Empty(game.Sprites.enemyList);
            Assert.True(game.Sprites.levelCount < 5);
            Assert.True(game.Game.gameMenu.trackCue.IsPlaying);

            game.Player.level = 3;
            game.Player.healthValue = -1;
            game.Frame();
            // Down then Space goes back to the start screen, where the level and the stage are
            // both reset to 1.
            game.Press(Keys.Down);
            game.Press(Keys.Space);
            Assert.Equal(Game1.GameState.Start, game.Game.currentGameState);
            Assert.True(game.Game.introCue.IsPlaying);
            Assert.Equal(1, game.Player.level);
            Assert.Equal(1, game.Sprites.currentLevel);
        }
    }
}
