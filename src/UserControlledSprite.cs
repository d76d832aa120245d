/*
 * Models the keyboard-driven player: arrow keys move it, and letter keys toggle bone bullets,
 * poison teeth, shield, speed and regeneration, all of which draw on one shared energy pool. Each
 * Update first rewrites tier stats from the skill levels, applies the blocked-direction flags and
 * the malignant/benign bonus thresholds. It then animates, reads toggles, fires through the
 * SpriteManager, applies the hit slowdown, moves and clamps to the play area. Cooldowns, energy
 * and health regeneration, item refills and levelling follow in that order. processDamage sends
 * damage to energy when shielded and to health otherwise, and health below zero ends the game
 * through the SpriteManager.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Prognosis
{
    public class UserControlledSprite : Sprite
    {
        /// <summary>
        /// Receives bullet spawn requests, the sound on/off flags and the game-over call; both
        /// constructors set it.
        /// </summary>
        private SpriteManager spriteManager;
        private Texture2D textureImage;

        public bool receiveDamage = false;
        public bool playerLocked = false;
        /// <summary>
        /// Shared by shield, speed, regen and poison teeth. Update caps it at maxEnergyValue, but
        /// only processDamage floors it at 0, so other drains can push it slightly negative, which
        /// is what switches those powers off.
        /// </summary>
        public float energy = 100;
        public float maxEnergyValue = 100;
        /// <summary>
        /// Divisor for damage taken while shielded; manageSkills sets it to 2, 4 or 6 by shield
        /// level.
        /// </summary>
        public int shieldResistance = 2;
        public float speedDrain = 0.1f;
        public float damageModifier = 1.0f;
        public float energyRegenRate = 0.1f;
        public float energyDrainModifier = 1.0f;
        public float shrinkScale;
        public int shrinkOffset;

        public bool fullHealth = false;
        public bool fullEnergy = false;

        /// <summary>
        /// Counts Updates spent in the hit slowdown; at 20 the hit ends.
        /// </summary>
        public int hitCount = 0;

        /// <summary>
        /// Updates since the last bone bullet, compared with bbFireRate while bbReadyToShoot is
        /// false.
        /// </summary>
        public int bbShootCount = 0;
        bool bbReadyToShoot = true;
        int bbFireRate = 40;
        public int bbDamage = 3;

        public float brDamage = 0.1f;
        public bool bloodRayIsOn = false;
        public float brDrain = 0.4f;

        public bool turnOnBloodRaySound = false;
        public bool turnOffBloodRaySound = false;

        public int ptShootCount = 0;
        bool ptReadyToShoot = true;
        int ptFireRate = 40;
        public int ptDamage = 5;
        public int poisonDuration = 150;
        public float poisonSustained = 1.0f;

        public int shieldAvailable = 100;
        public float shieldDrain = 1.0f;

        public float meleeDamage = 0.3f;

        public float regenRate = 1.0f;
        public float regenDrain = 1.0f;

        public bool permanentRegen =false;

        public Vector2 bulletPos;
        public Vector2 lastSpeed;

        /// <summary>
        /// Kept one Update apart so a toggle fires only on the frame a key goes from up to down.
        /// </summary>
        private KeyboardState oldState;
        private KeyboardState newState;

        public int level = 1;
        /// <summary>
        /// Multiplied by 1.4 on each level-up: 2000, 2800, 3920, and so on.
        /// </summary>
        public float nextLevelAt = 2000;
        public int lastLevelAt = 0;
        public float xp = 1;
        /// <summary>
        /// xp as a fraction of nextLevelAt, scaled to 0–730 and rounded up.
        /// </summary>
        public int xpForBar = 1;
        public int skillPoints = 0;

        public bool readyToLevelUp = false;
        public int bulletsLevel = 1;
        public int bloodRayLevel = 1;
        public int poisonTeethLevel = 1;
        public int shieldLevel = 1;
        public int speedLevel = 1;
        public int shrinkLevel = 1;
        public int regenLevel = 1;

        public bool shieldActive = false;
        public bool speedActive = false;
        public bool shrinkActive = false;
        public bool regenActive = false;

        public float _scale = 1.0f;

        public bool activateShrink = false;
        public bool deactivateShrink = false;

        public string selectedWeapon = "Bone Bullets";
        public string selectedPower = "Bone Shield";

        public float toxicDrain = 0f;
        public bool toxicActive = false;
        public bool bulletsActive = false;

        /// <summary>
        /// Restores starting progression and stats. Several values here differ from the field
        /// initializers. The fire rate, bone damage, ray damage and ray drain are overwritten by
        /// manageSkills on the next Update. The poison teeth values are overwritten once toxic is
        /// active.
        /// </summary>
        public void reset()
        {
            level = 1;
            xp = 1;
            nextLevelAt = 2000;
            skillPoints = 0;

            bulletsLevel = 1;
            bloodRayLevel = 1;
            poisonTeethLevel = 1;
            shieldLevel = 1;
            speedLevel= 1;
            shrinkLevel = 1;
            regenLevel = 1;

            shieldActive = false;
            shrinkActive = false;
            speedActive = false;

            selectedWeapon = "Bone Bullets";
            selectedPower = "Bone Shield";

            // Health returns to 100 whichever constructor set the original maximum.
            energy = 100;
            healthValue = 100.0f;
            maxHealthValue = 100;
            maxEnergyValue = 100f;

            damageModifier = 1;
            energyRegenRate = 0.1f;
            energyDrainModifier = 1.0f;

            permanentRegen = false;

            bbShootCount = 0;
            bbReadyToShoot = true;
            bbFireRate = 15;
            bbDamage = 3;

            brDamage = 0.5f;
            bloodRayIsOn = false;
            brDrain = 0.4f;

            ptShootCount = 0;
            ptReadyToShoot = true;
            ptFireRate = 50;
            ptDamage = 2;
            poisonDuration = 300;
            poisonSustained = 0.2f;

            shieldAvailable = 100;
            meleeDamage = 0.3f;

            // Zeroed together with the values manageBonus sets above, because manageBonus only
            // ever raises them.
            malignant = 0;
            benign = 0;

            toxicDrain = 0;
            toxicActive = false;

            bulletsActive = false;
        }

        /// <summary>
        /// Starts at 1000 health, while the animated constructor below starts at 100; manageBonus
        /// lowers a 1000 maximum to 150 once malignant reaches 1.
        /// </summary>
        public UserControlledSprite(
            Texture2D textureImage, Vector2 position, Point frameSize,
            int collisionOffset, Point currentFrame, Point sheetSize,Vector2 speed, SpriteManager spriteManager)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed, null, 0, 100)
        {
            this.spriteManager = spriteManager;
            this.textureImage = textureImage;
            maxHealthValue = 1000;
            healthValue = maxHealthValue;
        }
        
        public UserControlledSprite(Texture2D textureImage, Vector2 position,
                                Point frameSize, int collisionOffset, Point currentFrame,
                                Point sheetSize, Vector2 speed, int millisecondsPerFrame, SpriteManager spriteManager)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed, millisecondsPerFrame, null, 0, 100)
        {
            this.spriteManager = spriteManager;
            this.textureImage = textureImage;
            maxHealthValue = 100;
            healthValue = maxHealthValue;
        }

        /// <summary>
        /// Reads the keyboard each time it is accessed and sets goingUp/goingDown as a side effect.
        /// Opposite keys cancel, and diagonals are not normalized: with speed (3, 3), Left+Up gives
        /// (-3, -3).
        /// </summary>
        public override Vector2 direction
        {
            get
            {
                Vector2 inputDirection = Vector2.Zero;

                if (Keyboard.GetState().IsKeyDown(Keys.Left))
                    inputDirection.X -= 1;
                if (Keyboard.GetState().IsKeyDown(Keys.Right))
                    inputDirection.X += 1;
                if (Keyboard.GetState().IsKeyDown(Keys.Up))
                {
                    inputDirection.Y -= 1;
                    goingUp = true;
                }
                else if (Keyboard.GetState().IsKeyUp(Keys.Up))
                {
                    goingUp = false;
                }

                if (Keyboard.GetState().IsKeyDown(Keys.Down))
                {
                    inputDirection.Y += 1;
                    goingDown = true;
                }
                else if (Keyboard.GetState().IsKeyUp(Keys.Down))
                {
                    goingDown = false;
                }
                return inputDirection * speed;
            }
        }

        /// <summary>
        /// With the shield up, damage 10 at resistance 2 costs 5 energy and no health. Without it,
        /// health drops by the full amount and may go below zero, which Update turns into game
        /// over.
        /// </summary>
        public void processDamage(float _damage)
        {
            if (shieldActive)
            {
                energy -= (_damage / shieldResistance);
                if (energy < 0)
                    energy = 0;
            }
            else if (!shieldActive)
            {
                healthValue -= _damage;
            }
        }

        public bool goingUp = false;
        public bool goingDown = false;

        public bool halted = false;

        /// <summary>
        /// Must run after manageSkills, which rebuilds speed every Update. Zeroing a component here
        /// blocks that axis for the move later in the same Update. Each flag is cleared, so the
        /// block lasts one frame unless the flag is set again.
        /// </summary>
        public void bounds()
        {
            #region bounds checking
            if (cantGoDown)
            {
                speed.Y = 0;
                cantGoDown = false;
                halted = false;
            }
            if (cantGoRight)
            {
                speed.X = 0;
                cantGoRight = false;
            }
            if (cantGoUp)
            {
                speed.Y = 0;
                cantGoUp = false;
                halted = false;
            }
            if (cantGoLeft)
            {
                speed.X = 0;
                cantGoLeft = false;
            }
            #endregion
        }

        /// <summary>
        /// Runs every Update and rewrites tier values from the level fields; a level outside 1–3
        /// leaves the previous values in place.
        /// </summary>
        public void manageSkills()
        {
            #region skill levels
            switch (bulletsLevel)
            {
                case 1:
                    bbFireRate = 18;
                    bbDamage = 4;
                    break;
                case 2:
                    bbFireRate = 15;
                    bbDamage = 6;
                    break;
                case 3:
                    bbFireRate = 11;
                    bbDamage = 8;
                    break;
            }
            switch (bloodRayLevel)
            {
                case 1:
                    brDamage = 0.2f;
                    brDrain = 0.3f;
                    break;
                case 2:
                    brDamage = 0.5f;
                    brDrain = 0.2f;
                    break;
                case 3:
                    brDamage = 1.0f;
                    brDrain = 0.1f;
                    break;
            }
            // Poison teeth settings refresh only while toxic is active; the energy check turns it
            // off, but the switch below still runs this frame.
            if (toxicActive)
            {
                if (energy < 0)
                {
                    toxicActive = false;
                }
                switch (poisonTeethLevel)
                {
                    case 1:
                        ptFireRate = 50;
                        ptDamage = 2;
                        poisonDuration = 300;
                        poisonSustained = 0.1f;
                        toxicDrain = 1f;
                        break;
                    case 2:
                        ptFireRate = 45;
                        ptDamage = 3;
                        poisonDuration = 400;
                        poisonSustained = 0.2f;
                        toxicDrain = 1.5f;
                        break;
                    case 3:
                        ptFireRate = 40;
                        ptDamage = 4;
                        poisonDuration = 500;
                        poisonSustained = 0.3f;
                        toxicDrain = 2f;
                        break;
                }
            }
            if (speedActive)
            {
 
                // Drain is taken before the switch updates speedDrain, so the first active frame
                // uses the previous value, initially 0.1.
                energy -= speedDrain * energyDrainModifier;
                if (energy < 0)
                {
                    speedActive = false;
                    spriteManager.playSpeedSoundOff = true;
                }
                switch (speedLevel)
                {
                    case 1:
                        speed = new Vector2(4, 4);
                        speedDrain = 0.04f;
                        millisecondsPerFrame = 40;
                        break;
                    case 2:
                        speed = new Vector2(5, 5);
                        speedDrain = 0.02f;
                        millisecondsPerFrame = 30;
                        break;
                    case 3:
                        speed = new Vector2(5, 5);
                        speedDrain = 0.0f;
                        millisecondsPerFrame = 20;
                        break;
                }
            }

            else if (!speedActive)
            {
                // Resetting to (3, 3) every frame is what undoes the previous frame's bounds
                // zeroing and hit halving.
                speed = new Vector2(3, 3);
                millisecondsPerFrame = 60;
            }

            if (shieldActive)
            {
                energy -= shieldDrain * energyDrainModifier;
                if (energy < 0)
                {
                    shieldActive = false;
                    spriteManager.playShieldSoundOff = true;
                }
                switch (shieldLevel)
                {
                    case 1:
                        // Subtracts from the speed just set. Shield level 1 with speed off gives
                        // (3, 3) - (2, 2) = (1, 1); with speed level 2 it gives (5, 5) - (2, 2) =
                        // (3, 3).
                        speed -= new Vector2(2, 2);
                        shieldDrain = 0.3f;
                        meleeDamage = 0.5f;
                        shieldResistance = 2;
                        break;
                    case 2:
                        speed -= new Vector2(1, 1);
                        shieldDrain = 0.2f;
                        meleeDamage = 1.0f;
                        shieldResistance = 4;
                        break;
                    case 3:
                        speed -= new Vector2(0, 0);
                        shieldDrain = 0.1f;
                        meleeDamage = 1.5f;
                        shieldResistance = 6;
                        break;
                }

            }
            else if (!shieldActive)
            {
            }
            // At level 1, each Update below maximum heals 0.05 health for 0.05 energy times
            // energyDrainModifier. Regen switches itself off at full health or when energy reaches
            // 0.
            if (regenActive)
            {
                switch (regenLevel)
                {
                    case 1:
                        regenRate = 0.05f;
                        regenDrain = 0.05f;
                        break;
                    case 2:
                        regenRate = 0.1f;
                        regenDrain = 0.03f;
                        break;
                    case 3:
                        regenRate = 0.15f;
                        regenDrain = 0.01f;
                        break;
                }


                if (healthValue < maxHealthValue)
                {
                    healthValue += regenRate;
                    energy -= regenDrain * energyDrainModifier;
                }
                if (healthValue >= maxHealthValue || energy <= 0)
                {
                    regenActive = false;
                }
            }

            
            #endregion
        }
        
        public int malignant = 0;
        public int benign = 0;

        /// <summary>
        /// Bonuses are thresholds, not increments, and are re-applied every Update; nothing here
        /// lowers them, so only reset undoes them.
        /// </summary>
        public void manageBonus()
        {
            if (malignant >= 1) maxHealthValue = 150;
            if (benign >= 1) maxEnergyValue = 150;

            if (malignant >= 2) damageModifier = 1.25f;
            if (benign >= 2) energyRegenRate = 0.2f;

            if (malignant >= 3) permanentRegen = true;
            if (benign >= 3) energyDrainModifier = 0.5f;
        }

        /// <summary>
        /// The skill, bounds and bonus passes run first so the movement, drains and caps below see
        /// this frame's values.
        /// </summary>
        public override void Update(GameTime gameTime, Rectangle clientBounds)
        {
            manageSkills();
            bounds();
            manageBonus();
            #region animate
            // Row 1 of the sheet is the shield loop, row 2 the unshielded hit loop and row 0 the
            // normal loop; the column wraps at sheetSize.X.
            timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
            if (timeSinceLastFrame > millisecondsPerFrame)
            {
                timeSinceLastFrame = 0;
                if (shieldActive)
                {
                    currentFrame.Y = 1;
                    currentFrame.X += 1;
                    if (currentFrame.X >= sheetSize.X)
                    {
                        currentFrame.X = 0;
                    }
                }
                if (!shieldActive)
                {
                    currentFrame.Y = 0;
                    if (hit)
                    {
                        currentFrame.Y = 2;
                    }
                    currentFrame.X += 1;
                    if (currentFrame.X >= sheetSize.X)
                        currentFrame.X = 0;
                }
            }
            #endregion

            #region player input
            newState = Keyboard.GetState();
            if(!playerLocked)
            {
                #region bullets and blood ray
                // Bullets fire automatically whenever the power is on and the cooldown has
                // elapsed.
                if (bulletsActive)
                {
                    if (bbReadyToShoot)
                    {
                        spriteManager.spawnBullet("bone");
                        bbShootCount = 0;
                        bbReadyToShoot = false;
                    }
                }

                if (toxicActive)
                {
                    if (ptReadyToShoot)
                    {
                        spriteManager.spawnBullet("poison");
                        ptShootCount = 0;
                        // Energy is charged per poison shot, not per frame.
                        energy -= toxicDrain;
                        ptReadyToShoot = false;
                    }
                }

                // The ray turns on only when Q was also down on the previous Update; the key-up
                // check below turns it off.
                if (newState.IsKeyDown(Keys.Q))
                {
                    if (oldState.IsKeyDown(Keys.Q))
                    {
                        bloodRayIsOn = true;
                    }
                }
                #endregion
                #region E activation
                // The E, W, D and S toggles each raise a sound flag on the SpriteManager; A
                // toggles regen without one.
                if (newState.IsKeyDown(Keys.E) && oldState.IsKeyUp(Keys.E))
                {
                    if (!bulletsActive)
                    {
                        bulletsActive = true;
                        spriteManager.playShieldSound = true;
                    }
                    else if (bulletsActive)
                    {
                        bulletsActive = false;
                        spriteManager.playShieldSoundOff = true;
                    }
                }
                #endregion
                #region W activation
                if (newState.IsKeyDown(Keys.W) && oldState.IsKeyUp(Keys.W))
                {
                    if (!toxicActive)
                    {
                        toxicActive = true;
                        spriteManager.playShieldSound = true;
                    }
                    else if (toxicActive)
                    {
                        toxicActive = false;
                        spriteManager.playShieldSoundOff = true;
                    }
                }
                #endregion
                #region D activation
                if (newState.IsKeyDown(Keys.D) && oldState.IsKeyUp(Keys.D))
                {
                    if (!shieldActive)
                    {
                        shieldActive = true;
                        spriteManager.playShieldSound = true;
                    }
                    else if (shieldActive)
                    {
                        shieldActive = false;
                        spriteManager.playShieldSoundOff = true;
                    }
                }
                #endregion
                #region S activation
                if (newState.IsKeyDown(Keys.S) && oldState.IsKeyUp(Keys.S))
                {
                    if (!speedActive)
                    {
                        speedActive = true;
                        spriteManager.playSpeedSoundOn = true;
                    }
                    else if (speedActive)
                    {
                        speedActive = false;
                        spriteManager.playSpeedSoundOff = true;
                    }
                }
                #endregion
                #region A activation
                if (newState.IsKeyDown(Keys.A) && oldState.IsKeyUp(Keys.A))
                {
                    if (!regenActive)
                    {
                        regenActive = true;
                    }
                    else if (regenActive)
                    {
                        regenActive = false;
                    }
                }

                #endregion
                #region key ups
                if (newState.IsKeyUp(Keys.Q))
                {
                    bloodRayIsOn = false;
                }
                if (newState.IsKeyUp(Keys.E))
                {
                }
                if (newState.IsKeyUp(Keys.W))
                {
                }
                #endregion
            }
            #endregion

            // Runs even while locked, so a key held through the lock does not count as a fresh
            // press afterwards.
            oldState = newState;
            #region hit code

            // Each hit frame halves the freshly rebuilt speed, so the player moves at half pace
            // for 20 Updates; receiveDamage is raised only when unshielded.
            if(hit)
            {
                if (!shieldActive)
                    receiveDamage = true;
                else
                    receiveDamage = false;

                lastSpeed = speed;
                speed /= 2;
                hitCount++;
                if (hitCount == 20)
                {
                    speed = lastSpeed;
                    hit = false;
                    hitCount = 0;
                }
            }
            else if (!hit)
                receiveDamage = false;
            #endregion

            // direction reads the keyboard again here and multiplies by the speed left after the
            // skill, bounds and hit passes.
            if(!playerLocked)
                position += direction;

            #region player bounds
            // Clamps to the play area: left edge 45, top 30, right edge the window width minus the
            // frame width, bottom 560 minus the frame height.
            if (position.X <= 45)
                position.X = 45;
            if (position.Y < 30)
                position.Y = 30;
            if (position.X > clientBounds.Width - frameSize.X)
                position.X = clientBounds.Width - frameSize.X;
            if (position.Y > 560 - frameSize.Y)
                position.Y = 560 - frameSize.Y;
            #endregion
            #region shooting

            // Counts Updates after a shot; at level 1 bbFireRate is 18, so the next bone bullet
            // fires 18 Updates after the last.
            if (!bbReadyToShoot)
            {
                bbShootCount++;
                // At or past the rate: a skill raised mid-cooldown lowers the rate below a count
                // already reached. The same holds for ptFireRate.
                if (bbShootCount >= bbFireRate)
                {
                    bbShootCount = 0;
                    bbReadyToShoot = true;
                }
            }
            if (!ptReadyToShoot)
            {
                ptShootCount++;
                if (ptShootCount >= ptFireRate)
                {
                    ptShootCount = 0;
                    ptReadyToShoot = true;
                }
            }
            #endregion

            #region passive bonus energy regen
            // Passive energy regen pauses while speed, shield or regen is on; bullets and poison
            // teeth do not stop it.
            if (!speedActive && !shieldActive && !regenActive)
            {
                if (energy < maxEnergyValue)
                    energy += energyRegenRate;
                if (energy >= maxEnergyValue)
                    energy = maxEnergyValue;
            }
            #endregion
            #region passive regen
            // Set by manageBonus at malignant 3: heals 0.02 health per Update up to the maximum.
            if (permanentRegen)
            {
                if (healthValue < maxHealthValue)
                    healthValue += 0.02f;
                if (healthValue >= maxHealthValue)
                    healthValue = maxHealthValue;
            }
            #endregion
            // These final caps also cover a lowered maximum, such as 1000 dropping to 150.
            if (healthValue > maxHealthValue)
                healthValue = maxHealthValue;
            if (energy > maxEnergyValue)
                energy = maxEnergyValue;

            if (healthValue < 0)
                playDead();
            #region item refills
            // An item refill adds 5 per Update until full and then clears itself: going from 50 to
            // 100 takes 10 Updates.
            if (fullHealth)
            {
                if (healthValue < maxHealthValue)
                {
                    healthValue += 5f;
                }
                if (healthValue >= maxHealthValue)
                {
                    healthValue = maxHealthValue;
                    fullHealth = false;
                }
            }
            if (fullEnergy)
            {
                if (energy < maxEnergyValue)
                {
                    energy += 5f;
                }
                if (energy >= maxEnergyValue)
                {
                    energy = maxEnergyValue;
                    fullEnergy = false;
                }
            }
            #endregion

            // Leftover xp is not carried over, because levelUp sets xp back to 1.
            if(xp >= nextLevelAt)
            {
                readyToLevelUp = true;
                levelUp();
            }
            // With xp 1000 and nextLevelAt 2000, the bar value is 365.
            xpForBar = (int)Math.Ceiling(xp / nextLevelAt * 730);

        }

        private void playDead()
        {
            spriteManager.gameOver();
        }

        public bool playLevelUpSound = false;

        /// <summary>
        /// Raises the sound flag, grants one skill point and scales the next threshold.
        /// </summary>
        private void levelUp()
        {
            playLevelUpSound = true;
            level += 1;
            skillPoints += 1;

            nextLevelAt *= 1.4f;
            xp = 1;
            readyToLevelUp = false;
        }

        public override void Draw(GameTime gameTime,
                                  SpriteBatch spriteBatch)
        {
            // The source rectangle is the currentFrame cell on the sheet, and _scale sizes the
            // drawn image.
            spriteBatch.Draw(textureImage, position,
                new Rectangle(currentFrame.X * frameSize.X,
                              currentFrame.Y * frameSize.Y,
                              frameSize.X, frameSize.Y),
                Color.White, 0, Vector2.Zero,_scale, SpriteEffects.None, 0);
        }
    }
}
