/*
 * Defines the game's enemies as one sprite class whose behaviour is picked by a type string. The
 * constructor sets XP, health and melee damage for that type, and each call to the three-argument
 * Update runs the matching case to move the sprite, step its frame and time its attacks. Each case
 * drives its own cycle with the shared counters movCounter and attackCounter, so an enemy's phase
 * lives in those fields between updates. Attacks are requested by raising createEnemyBullet rather
 * than by creating bullets here. Some cases also call the base Update with the client bounds,
 * while others move and animate themselves.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Prognosis
{
    /// <summary>
    /// One instance per enemy on screen. Its enemyType must match a case label exactly, in upper
    /// case. Otherwise the constructor keeps the defaults and Update does nothing for it.
    /// </summary>
    public class Enemy : Sprite
    {
        /// <summary>
        /// True during an attack window. The boss and fetus cases use it both to pick the sprite
        /// column and to pace bullet requests.
        /// </summary>
        public bool attacking = false;
        /// <summary>
        /// Per-enemy phase timer counted in Update calls, not in time. Each case reads and resets
        /// it on its own schedule. It is a float but only steps by whole numbers, so the exact ==
        /// tests below still match.
        /// </summary>
        private float movCounter = 0f;
        /// <summary>
        /// Step added to movCounter by the worm and tooth cases; their phase numbers assume it
        /// stays 1.
        /// </summary>
        private float counterValue = 1f;
        /// <summary>
        /// Update-count timer for attack cycles, kept apart from movCounter so movement and firing
        /// run on separate periods.
        /// </summary>
        private int attackCounter = 0;
        /// <summary>
        /// Bullet request flag. The boss cases raise and lower it within their updates, so it has
        /// to be read after each Update.
        /// </summary>
        public bool createEnemyBullet = false;
        public int xpValue = 50;
        /// <summary>
        /// Private and never assigned in this class, so it stays 0 and the wave cases add only the
        /// sine term.
        /// </summary>
        private float center_y;
        private float center_x;
        /// <summary>
        /// In the first constructor only LASER1 sets this, so every other type built that way keeps
        /// 0.1.
        /// </summary>
        public float meleeDamage = 0.1f;
        public int escapeCounter = 0;
        public int poisonCounter = 0;
        /// <summary>
        /// BONEHEADSHIELD forces this true on every update.
        /// </summary>
        public bool poisonTolerant = false;
        /// <summary>
        /// Set when a boss or fetus starts its exit. From then on attackCounter stops, so no new
        /// attack window opens.
        /// </summary>
        public bool leaving = false;

        //SPEED VARIABLES:
        public Vector2 blobSpeed = new Vector2(3, 0);
        public Vector2 wormSpeed = new Vector2(3, 0);
        public Vector2 toothSpeed = new Vector2(2, 0);
        /// <summary>
        /// Horizontal speed of TOOTH1's charges, first to the left and then back to the right.
        /// </summary>
        public float toothCharge = 13;
        /// <summary>
        /// Vertical speed WORM1 takes during its 50-update dive or climb.
        /// </summary>
        public float wormVertical = 3;
        /// <summary>
        /// TOOTH1's vertical tracking speed; half of it becomes the slow leftward drift after each
        /// cycle.
        /// </summary>
        public float toothVertical = 2;

        //DEFAULT SPEED VARIABLES:
        public Vector2 defBlobSpeed = new Vector2(-3, 0);
        public Vector2 defWormSpeed = new Vector2(-3, 0);
        public Vector2 defToothSpeed = new Vector2(-2, 0);
        public float defWormVertical = 3;
        public float defToothVertical = 2;
        public float defToothCharge = 13;

        /// <summary>
        /// Counts updates inside an attack window. Every tenth one raises createEnemyBullet, and a
        /// count of 0 clears it.
        /// </summary>
        private int bulletCount = 0;

        public Texture2D poisonTexture;
        public Animation poisonAnimation;
        public Vector2 poisonAnimPos;

        public bool poisoned = false;
        public bool startPoison = false;
        public bool endPoison = false;
        public float poisonDamage = 0.1f;

        public float _rotation = 0f;
        public string enemyType = "";
        /// <summary>
        /// Radians. BLOB overwrites it with its heading each update, while the wave cases keep
        /// adding to it, starting from 1.
        /// </summary>
        private float angle = 1;
        /// <summary>
        /// Size of the sine step in pixels per update, set again by each wave case before use.
        /// </summary>
        private float radius = 1;

        //Boss Variables
        public bool removeMe = false;
        /// <summary>
        /// The laser cases set this false and BONEHEADSHIELD sets it true on every update.
        /// </summary>
        public bool vulnerable = true;
        /// <summary>
        /// LASER1's on/off phase. It picks the sprite row: 0 for on and 1 for off.
        /// </summary>
        public bool laserOnline = true;

        //Enemy Class Constructor
        public Enemy(Texture2D textureImage, Texture2D _poisonAnim, Vector2 position, Point frameSize,
                     int collisionOffset, Point currentFrame, Point sheetSize, Vector2 _speed,
                     string collisionCueName, int scoreValue, int _healthValue, string _enemyType)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, _speed,
                     collisionCueName, scoreValue, _healthValue)
        {
            this.enemyType = _enemyType;
            // Vector2 is a struct, so this copies the spawn point; the poison position does not
            // follow later moves.
            poisonAnimPos = this.position;
            poisonTexture = _poisonAnim;
            poisonAnimation = new Animation(poisonTexture, "poison", poisonAnimPos,
                new Point(100, 100), 10, new Point(0, 0), new Point(3, 2), new Vector2(0f, 0f),
                200, "hitSound", 0, 0);

            // Per-type XP and health replace what the caller passed; worms also get their speed.X.
            switch (enemyType)
            {
                // Unlisted types, such as LASER2 or a null type, keep xpValue 50, meleeDamage 0.1
                // and whatever healthValue the base constructor left.
                case "BLOB":
                    xpValue = 50;
                    healthValue = 40;
                    break;
                case "WORM1":
                    xpValue = 25;
                    healthValue = 10;
                    // Sends the worm left at 10 pixels per update. This replaces only the X part
                    // of the speed and keeps its Y.
                    speed.X = -10;
                    break;
                case "WORM2":
                    xpValue = 50;
                    healthValue = 10;
                    speed.X = -10;
                    break;
                case "TOOTH1":
                    xpValue = 100;
                    healthValue = 100;
                    break;
                case "FETUS":
                    xpValue = 200;
                    healthValue = 150;
                    break;
                case "BIGFLESH1":
                    xpValue = 300;
                    healthValue = 200;
                    break;
                case "SPITTER1":
                    xpValue = 75;
                    healthValue = 30;
                    break;
                case "SPITTER2":
                    xpValue = 75;
                    healthValue = 30;
                    break;
                case "BONEHEADSHIELD":
                    xpValue = 100;
                    healthValue = 200;
                    break;
                case "BONEHEADBRAIN":
                    xpValue = 100;
                    healthValue = 50;
                    break;
                case "EYE":
                    xpValue = 75;
                    healthValue = 30;
                    break;
                case "EXPLODINGCELL":
                    xpValue = 100;
                    healthValue = 50;
                    break;
                case "LASER1":
                    xpValue = 100;
                    healthValue = 250;
                    meleeDamage = 5f;
                    break;
            }
        }

        //Enemy Class Constructor 2
        public Enemy(Texture2D textureImage, Texture2D _poisonAnim, Vector2 position, Point frameSize,
              int collisionOffset, Point currentFrame, Point sheetSize, Vector2 _speed,
              int millisecondsPerFrame, string collisionCueName, int scoreValue, int _healthValue, string _enemyType)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame,
                    sheetSize, _speed, millisecondsPerFrame, collisionCueName, scoreValue, _healthValue)
        {
            // Same set-up as the first constructor, but this one also takes a frame delay and
            // gives every listed type its own melee damage.
            this.enemyType = _enemyType;
            poisonAnimPos = this.position;
            poisonTexture = _poisonAnim;
            poisonAnimation = new Animation(poisonTexture, "poison", poisonAnimPos,
                new Point(100, 100), 10, new Point(0, 0), new Point(3, 2), new Vector2(0f, 0f),
                200, "hitSound", 0, 0);

            // The values differ from the first constructor. For example, BONEHEADSHIELD gets 800
            // health here against 200 there, and the worms crawl at -1 instead of -10.
            switch (enemyType)
            {
                case "BLOB":
                    xpValue = 50;
                    healthValue = 30;
                    meleeDamage = 0.5f;
                    break;
                case "WORM1":
                    xpValue = 25;
                    healthValue = 10;
                    meleeDamage = 0.4f;
                    speed.X = -1;
                    break;
                case "WORM2":
                    xpValue = 25;
                    healthValue = 10;
                    meleeDamage = 0.4f;
                    speed.X = -1;
                    break;
                case "TOOTH1":
                    xpValue = 100;
                    healthValue = 100;
                    meleeDamage = 3f;
                    break;
                case "FETUS":
                    xpValue = 200;
                    healthValue = 150;
                    meleeDamage = 2f;
                    break;
                case "BIGFLESH1":
                    xpValue = 300;
                    healthValue = 250;
                    meleeDamage = 3f;
                    break;
                case "SPITTER1":
                    xpValue = 100;
                    healthValue = 75;
                    meleeDamage = 1f;
                    break;
                case "SPITTER2":
                    xpValue = 100;
                    healthValue = 75;
                    meleeDamage = 1f;
                    break;
                case "BONEHEADSHIELD":
                    xpValue = 100;
                    healthValue = 800;
                    meleeDamage = 3f;
                    break;
                case "BONEHEADBRAIN":
                    xpValue = 100;
                    healthValue = 200;
                    meleeDamage = 3f;
                    break;
                case "EYE":
                    xpValue = 75;
                    healthValue = 50;
                    meleeDamage = 1f;
                    break;
                case "EXPLODINGCELL":
                    xpValue = 100;
                    healthValue = 200;
                    meleeDamage = 2f;
                    break;
                case "LASER1":
                    xpValue = 100;
                    healthValue = 250;
                    meleeDamage = 5f;
                    break;
            }                    
        }

        /// <summary>
        /// Reports the current speed, so position += direction moves the sprite by its speed a
        /// second time in the cases that also add speed.
        /// </summary>
        public override Vector2 direction
        {
            get { return speed; }
        }

        /// <summary>
        /// Raises the bullet request; SpriteManager spawns the bullet and clears it.
        /// </summary>
        public void attack()
        {
            createEnemyBullet = true;
        }

        /// <summary>
        /// The cell bursts: with no health left it goes as a kill, with its explosion.
        /// </summary>
        public void explode()
        {
            healthValue = 0;
        }

        /// <summary>
        /// Euclidean distance in pixels. For (0,0) and (3,4), xDist -3 and yDist -4 give sqrt(9 +
        /// 16) = 5.
        /// </summary>
        public float distanceBetween(Vector2 a, Vector2 b)
        {
            // math to find the distance. ignoring the Z axis:
            float xDist = a.X - b.X;
            float yDist = a.Y - b.Y;
            return (float)Math.Sqrt(xDist * xDist + yDist * yDist);
        }

        /// <summary>
        /// Overloads rather than overrides the base Update, because it needs the player. An
        /// enemyType with no case falls through the switch, and the enemy neither moves nor
        /// animates.
        /// </summary>
        public void Update(GameTime gameTime, Rectangle clientBounds, UserControlledSprite Player)
        {
            switch (enemyType)
            {
                case "LASER1":
                    vulnerable = false;
                    // Counts updates. The laser is online while the counter is below 100 and
                    // offline from 100 to 199. At 200 it comes back online and the counter resets,
                    // so one cycle is 200 updates.
                    movCounter++;
                    if (movCounter == 100)
                    {
                        laserOnline = false;
                        currentFrame.Y = 1;
                    }
                    if (movCounter >= 200)
                    {
                        
                        laserOnline = true;
                        currentFrame.Y = 0;
                        movCounter = 0;
                    }
                    position += speed;

                    // The row is set again from laserOnline on every update, so it always matches
                    // the phase, even between the two counter checks.
                    if (laserOnline)
                        this.currentFrame.Y = 0;
                    else if (!laserOnline)
                        this.currentFrame.Y = 1;
                    // Steps the sprite column by elapsed milliseconds rather than per update,
                    // wrapping to 0 at the sheet width. For example, with 100 ms per frame and 16
                    // ms updates, the column moves after seven updates (112 > 100).
                    timeSinceLastFrame +=
                        gameTime.ElapsedGameTime.Milliseconds;
                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        timeSinceLastFrame = 0;
                        ++currentFrame.X;
                        if (currentFrame.X >= sheetSize.X)
                            currentFrame.X = 0;
                    }
                    break;

                // Same drift and frame loop as LASER1, but with no off phase, so the sprite row is
                // never changed.
                case "LASER2":
                    vulnerable = false;
                    position += speed;

                    timeSinceLastFrame +=
                        gameTime.ElapsedGameTime.Milliseconds;
                    if (timeSinceLastFrame > millisecondsPerFrame)
                    {
                        timeSinceLastFrame = 0;
                        ++currentFrame.X;
                        if (currentFrame.X >= sheetSize.X)
                            currentFrame.X = 0;
                    }
                    break;
                case "BLOB":
                    // Heads straight at the player at 2 pixels per update. With the player 30 px
                    // right and 40 px below, angle = atan2(40, 30) and speed becomes (1.2, 1.6).
                    Vector2 enemy_loc = new Vector2(this.GetPositionX, this.GetPositionY);
                    angle = (float)Math.Atan2(Player.GetPositionY - enemy_loc.Y,
                        Player.GetPositionX - enemy_loc.X);
                    speed = new Vector2((float)(Math.Cos(angle) * 2),
                        (float)(Math.Sin(angle) * 2));
                    position += speed;
                    base.Update(gameTime, clientBounds);
                    break;

                case "WORM1":
                    // Cycle of 150 updates. The worm runs straight until the counter reaches 100,
                    // then moves vertically for 50 updates, then levels off and the counter
                    // restarts.
                    movCounter += counterValue;
                    position += speed;
                    if (movCounter == 100f)
                    {
                        if (position.Y <= (clientBounds.Height / 2) - 100)
                        {
                            speed.Y = wormVertical;
                        }
                        else if (position.Y > (clientBounds.Height / 2) - 100)
                        {
                            speed.Y = -wormVertical;
                        }
                    }
                    if (movCounter == 150f)
                    {
                        speed.Y = 0;
                        movCounter = 0;
                    }

                    if (position.Y < 0)
                        speed.Y *= -1;

                    if (position.Y + GetHeight > clientBounds.Height - 70)
                        speed.Y *= -1;

                    base.Update(gameTime, clientBounds);
                    break;

                case "WORM2":
                    // Moves in a straight line at its set speed, with no vertical pattern.
                    position += speed;
                    base.Update(gameTime, clientBounds);
                    break;

                case "TOOTH1":
                    // A 365-update cycle. Because position moves before the checks, each new speed
                    // takes effect on the next update.
                    movCounter += counterValue;
                    position += speed;

                    // Tracks the player vertically at toothVertical. If the two Y values are
                    // equal, the previous vertical speed is kept.
                    if (movCounter < 125)
                    {
                        if (position.Y < Player.GetPositionY)
                            speed.Y = toothVertical;
                        if (position.Y > Player.GetPositionY)
                            speed.Y = -toothVertical;

                        currentFrame.X = 0;
                    }

                    // Charges left at 13 px per update for 80 updates (126 to 205), about 1040 px,
                    // then stops.
                    if (movCounter == 125)
                    {
                        speed.X = -toothCharge;
                        speed.Y = 0;
                    }
                    if (movCounter == 205)
                    {
                        currentFrame.X = 1;
                        speed.X = 0;
                    }

                    // Holds still horizontally on column 1 while tracking the player vertically.
                    if (movCounter > 205 && movCounter < 350)
                    {
                        if (position.Y < Player.GetPositionY)
                            speed.Y = toothVertical;
                        if (position.Y > Player.GetPositionY)
                            speed.Y = -toothVertical;

                        currentFrame.X = 1;
                    }

                    // Charges back right for 15 updates, 195 px at 13 px each. It then drifts left
                    // at toothVertical / 2, which is 1 px, on column 0 as the cycle restarts.
                    if (movCounter == 350)
                    {
                        speed.X = toothCharge;
                        speed.Y = 0;
                    }
                    if (movCounter == 365)
                    {
                        speed.X = -toothVertical / 2;
                        currentFrame.X = 0;
                        movCounter = 0;
                    }

                    break;

                case "BONEHEADBRAIN":
                    // Adds speed here and again through direction below, so it moves at twice its
                    // speed. After update 50 that is 2 px up per update.
                    position += speed;
                    currentFrame.X = 0;
                    currentFrame.Y = 0;

                    movCounter++;
                    attackCounter++;

                    position += direction;
                    if (movCounter == 50)
                    {
                        speed = new Vector2(0, -1f);
                        movCounter = 51;
                    }

                    // Reverses between Y 0 and Y 430, fixed pixel limits that do not use
                    // clientBounds.
                    if (position.Y <= 0 || position.Y >= 430)
                    { speed.Y *= -1f; }

                    // The attack window is attackCounter 200 to 229. The flag raised at 200 is
                    // cleared in the same update by the bulletCount-0 test. bulletCount then
                    // reaches 10 at counts 209, 219 and 229, so each 230-update cycle leaves three
                    // single-update bullet requests.
                    if (attackCounter == 200)
                    {
                        attacking = true;
                        createEnemyBullet = true;
                    }
                    if (attackCounter == 230)
                    {
                        attacking = false;
                        attackCounter = 0;
                    }
                    if (attacking)
                    {
                        if (bulletCount == 0)
                            createEnemyBullet = false;
                        bulletCount++;
                        if (bulletCount == 10)
                        {
                            createEnemyBullet = true;
                            bulletCount = 0;
                        }
                    }
                    break;

                case "BONEHEADSHIELD":
                    // Same movement and firing pattern as BONEHEADBRAIN, plus a column that shows
                    // the attack and an exit after 900 updates.
                    poisonTolerant = true;
                    vulnerable = true;
                    position += speed;
                    // The column shows the attack state as it stood at the end of the previous
                    // update: 1 while attacking, otherwise 0.
                    if (attacking)
                    {
                        currentFrame.X = 1;
                        currentFrame.Y = 0;
                    }
                    if (!attacking)
                    {
                        currentFrame.X = 0;
                        currentFrame.Y = 0;
                    }

                    movCounter++;
                    // attackCounter stops once leaving, so no new window opens during the exit.
                    if (!leaving)
                        attackCounter++;

                    position += direction;
                    if (movCounter == 50)
                    {
                        speed = new Vector2(0, -1f);
                        movCounter = 51;
                    }

                    if (position.Y <= 0 || position.Y >= 430)
                    { speed.Y *= -1f; }

                    if (attackCounter == 200)
                    {
                        attacking = true;
                        createEnemyBullet = true;
                    }
                    if (attackCounter == 230)
                    {
                        attacking = false;
                        attackCounter = 0;
                    }
                    if (attacking)
                    {
                        if (bulletCount == 0)
                            createEnemyBullet = false;
                        bulletCount++;
                        if (bulletCount == 10)
                        {
                            createEnemyBullet = true;
                            bulletCount = 0;
                        }
                    }
                    // After 900 updates, and only outside an attack window, the shield turns left
                    // at 2 px per update, which the double move makes 4 px.
                    if (movCounter >= 900 && !attacking)
                    {
                        speed = new Vector2(-2f, 0);
                        leaving = true;
                    }
                    break;

                case "FETUS":
                    // Moves twice per update like the bosses. It drifts in at the speed it was
                    // given for 70 updates and then stops.
                    position += speed;
                    // While attacking, the column steps up by one per update and stops at 2.
                    if (attacking)
                    {
                        currentFrame.X+=1;
                        if (currentFrame.X >= 2)
                            currentFrame.X = 2;
                    }
                    if (!attacking)
                    {
                        currentFrame.X = 0;
                        currentFrame.Y = 0;
                    }
                    
                    movCounter++;
                    if(!leaving)
                        attackCounter++;

                    position += direction;
                    if (movCounter == 70)
                    {
                        speed = new Vector2(0, 0);
                    }
                    // Leaves only once the current attack window is over. The -2 speed becomes 4
                    // px per update through the double move.
                    if (movCounter >= 900 && !attacking)
                    {
                        speed = new Vector2(-2f, 0);
                        leaving = true;
                    }
                    // The fetus window is counts 200 to 249. No flag is raised at 200; the
                    // bulletCount pattern raises it at 209, 219, 229, 239 and 249, five requests
                    // per 250-update cycle.
                    if (attackCounter == 200)
                    {
                        attacking = true;
                    }
                    // Ending the window bumps the column one past the cap, from 2 to 3, for the
                    // draw before the next update resets it to 0.
                    if (attackCounter == 250)
                    {
                        this.currentFrame.X+=1;
                        attacking = false;
                        attackCounter = 0;
                    }
                    if (attacking)
                    {
                        if (bulletCount == 0)
                            createEnemyBullet = false;
                        bulletCount++;
                        if (bulletCount == 10)
                        {
                            createEnemyBullet = true;
                            bulletCount = 0;
                        }
                    }
                    break;
                case "EYE":
                    // The wave cases add a sine-shaped vertical step on top of the speed. Here the
                    // step is up to 5 px per update, and angle advances 5 radians per second of
                    // game time, so at angle π/2 the eye drops 5 px in that update.
                    position += speed;
                    radius = 5;
                    position.Y += center_y + ((float)Math.Sin(angle) * radius);
                    angle += 5f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    break;

                case "BIGFLESH1":
                    position += speed;
                    radius = 0.3f;
                    // Same wave as EYE but slower and flatter, with 0.3 px steps and 1 radian per
                    // second; unlike EYE, it also runs the base Update.
                    position.Y += center_y + ((float)Math.Sin(angle) * radius);
                    angle += 1f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    base.Update(gameTime, clientBounds);
                    break;

                case "EXPLODINGCELL":
                    position += speed;
                    radius = 0.5f;
                    position.Y += center_y + ((float)Math.Sin(angle) * radius);
                    angle += 1f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    // At count 100 it raises one bullet request. The next update sees 101 and
                    // restarts at 0, so the cell fires once every 101 updates.
                    attackCounter++;
                    if (attackCounter == 100)
                    {
                        attacking = true;
                        createEnemyBullet = true;
                    }
                    if (attackCounter > 100)
                    {
                        attacking = false;
                        attackCounter = 0;
                    }
                    // Below 15 health the cell sets its health to 0 through explode.
                    if (healthValue < 15)
                    {
                        explode();
                    }
                    base.Update(gameTime, clientBounds);
                    break;
                case "SPITTER2":
                    position += speed;
                    // Counts 29 updates, then holds the counter at 29 so each following update
                    // advances one column. Starting from column 0, it reaches 5 on the fifth step,
                    // raises the bullet flag and jumps the counter to 100.
                    attackCounter++;
                    if (attackCounter == 30)
                    {
                        attackCounter = 29;
                        this.currentFrame.X++;
                        if (currentFrame.X == 5)
                        {
                            attacking = true;
                            createEnemyBullet = true;
                            attackCounter = 100;
                        }
                    }
                    // Twenty updates later the counter reaches 120. The next two updates move
                    // through columns 6 and 7, and at 7 the column and counter restart, about 55
                    // updates per cycle.
                    if (attackCounter >= 120)
                    {
                        attacking = false;
                        this.currentFrame.X++;
                        if (currentFrame.X == 7)
                        {
                            currentFrame.X = 0;
                            attackCounter = 0;
                        }
                    }
                    break;
                case "SPITTER1":
                    // Same timing and columns as SPITTER2.
                    position += speed;
                    attackCounter++;
                    if (attackCounter == 30)
                    {
                        attackCounter = 29;
                        this.currentFrame.X++;
                        if (currentFrame.X == 5)
                        {
                            attacking = true;
                            createEnemyBullet = true;
                            attackCounter = 100;
                        }
                    }
                    if (attackCounter >= 120)
                    {
                        attacking = false;
                        this.currentFrame.X++;
                        if (currentFrame.X == 7)
                        {
                            currentFrame.X = 0;
                            attackCounter = 0;
                        }
                    }
                    break;
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draws the current frame's source rectangle at position with no tint, rotation or
            // scaling, using the top-left corner as origin.
            spriteBatch.Draw(textureImage, position, currentFrameRect, Color.White,
                0.0f, new Vector2(0, 0), 1f, SpriteEffects.None, 0.0f);
        }
    }
}
