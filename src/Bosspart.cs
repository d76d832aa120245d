/*
 * Runs the parts of multi-part bosses. Each part is a sprite whose bossType string selects two
 * things: in the longer constructor, its health, vulnerability and bob radius, and in Update, a
 * script driven by per-call frame counters. The scripts slide a part in by speed until a count is
 * reached, bob some parts on a vertical sine wave, and raise public bullet, ray and sound request
 * flags at set counts. This class only sets those flags and never reads them back. After the
 * script, a shared poison step drains health over 100 updates and drives an overlay animation that
 * Draw paints after the part.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
 
namespace Prognosis
{
    public class Bosspart : Sprite
    {

        public bool attacking = false;

        /// <summary>
        /// center_y is never assigned in this class, so it stays 0 and each sine bob below adds
        /// only sin(angle) * radius.
        /// </summary>
        float center_y;
        /// <summary>
        /// movCounter counts Update calls for the entry and lifetime scripts, while attackCounter
        /// and boss2eyeCounter time the attack and blink cycles. The scripts wrap them back to a
        /// fixed value rather than zero so their cycles repeat.
        /// </summary>
        float movCounter = 0f;
        float counterValue = 1f;

        int attackCounter = 0;
        int attackCounter2 = 0;

        public Texture2D poisonTexture;
        public Animation poisonAnimation;
        public Vector2 poisonAnimPos;

        int beamerCount = 0;
        int boss2eyeCounter = 0;

        public bool createEnemyBullet = false;
        public bool createBoss1Ray = false;
        public bool createBoss3Ray = false;
            

        public int xpValue = 50;
        public float meleeDamage = 1;

        public int poisonCounter = 0;

        /// <summary>
        /// These two flags form a handshake with the Boss3 Beamer script. The part sets beamerReady
        /// once it is parked. Setting beamerOnline to true makes the next Update raise
        /// createBoss3Ray and clear beamerOnline.
        /// </summary>
        public bool beamerReady = false;
        public bool beamerOnline = false;

        public bool vulnerable = false;
        public bool removeMe = false;
        public bool ghost = false;

        public bool poisoned = false;
        public bool startPoison = false;
        public bool endPoison = false;
        /// <summary>
        /// With the default 0.1 per update over 100 poisoned updates, one poisoning removes 10
        /// health.
        /// </summary>
        public float poisonDamage = 0.1f;

        public float _rotation = 0f;

        public string bossType = "";

        /// <summary>
        /// angle advances by elapsed seconds, twice as fast for Boss2 parts, and radius scales the
        /// sine bob. The default radius is 0.5, which Boss1 parts keep.
        /// </summary>
        float angle = 1f;
        float radius = 0.5f;

        public bool playBoss1Scream = false;
        public bool playBoss1RaySound = false;
        public bool playBoss2Loop = false;
        


        /// <summary>
        /// This constructor skips the per-type switch, so vulnerable, ghost, radius and health keep
        /// their defaults or the values passed in. It also passes 200 to the poison Animation where
        /// the other constructor passes 500.
        /// </summary>
        public Bosspart(Texture2D textureImage, Texture2D _poisonAnim, Vector2 position, Point frameSize, int collisionOffset,
            Point currentFrame, Point sheetSize, Vector2 speed, string collisionCueName, int scoreValue, int healthValue,  string _bossType)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed,
           collisionCueName, scoreValue, healthValue)
        {
           

            bossType = _bossType;
            // Vector2 is a struct, so this copies the starting position. Update moves the overlay
            // on each poisoned frame.
            poisonAnimPos = this.position;
            poisonTexture = _poisonAnim;
            poisonAnimation =
            new Animation(poisonTexture, "poison",
             poisonAnimPos,
                new Point(100, 100), 10, new Point(0, 0), new Point(3, 2), new
                    Vector2(0, 0), 200, "hitSound", 0, 0);
            
           

        }

         public Bosspart(Texture2D textureImage, Texture2D _poisonAnim, Vector2 position,
            Point frameSize, int collisionOffset, Point currentFrame,
            Point sheetSize, Vector2 speed, int millisecondsPerFrame,
            string collisionCueName, int scoreValue, int _healthValue,  string _bossType)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed,
            millisecondsPerFrame, collisionCueName, scoreValue, _healthValue)
        {
            
           

            bossType = _bossType;
            poisonAnimPos = this.position;
            poisonTexture = _poisonAnim;
            poisonAnimation =
            new Animation(poisonTexture, "poison",
             poisonAnimPos,
                new Point(100, 100), 10, new Point(0, 0), new Point(3, 2), new
                    Vector2(0, 0), 500, "hitSound", 0, 0);


            // Sets vulnerable, radius, ghost and the per-type health. Unlisted types keep the field
            // defaults and the health passed in.
            switch (bossType)
            {
                case "Boss1 Body":
                    vulnerable = false;
                    break;
                case "Boss1 Head":
                    vulnerable = true;
                    healthValue = 1000;
                    break;

                case "Boss1 Spitter":
                    vulnerable = true;
                    healthValue = 50;
                    break;
                    
                case "Boss1 Eye":
                    vulnerable = true;
                    healthValue = 150;
                    break;
                    
                case "Boss2 Body":
                    vulnerable = false;
                    radius = 5f;
                    break;
                    
                case "Boss2 Eye":
                    vulnerable = true;
                    radius = 5f;
                    healthValue = 1000;
                    break;
                    
                case "Boss3 Body":
                    vulnerable = false;
                    radius = 1f;
                    healthValue = 1000;
                    break;
                    
                case "Boss3 Head":
                    vulnerable = true;
                    radius = 1f;
                    healthValue = 2000;
                    break;
                    
                case "Boss3 Spitter Up":
                    vulnerable = true;
                    radius = 1f;
                    healthValue = 500;
                    break;
                    
                case "Boss3 Spitter Bottom":
                    vulnerable = true;
                    radius = 1f;
                    healthValue = 500;
                    break;
                    
                case "Boss3 Beamer":
                    vulnerable = false;
                    radius = 1f;
                    healthValue = 500;
                    break;
                    
                case "Boss3 Ray":
                    ghost = true;
                    break;
                    
            }
            
        }

      
         public override Vector2 direction
         {
             get { return speed;}
         }

         

        /// <summary>
        /// Requests an enemy bullet outside the scripted timing, using the same flag the scripts
        /// set.
        /// </summary>
        public void attack()
        {
            createEnemyBullet = true;
        }
        /// <summary>
        /// Runs one frame of the part's script, chosen by bossType; an unknown type goes only
        /// through the poison step below. Only the Boss1 Body and Boss1 Spitter branches call the
        /// base Sprite update.
        /// </summary>
        public void Update(GameTime gameTime, Rectangle clientBounds, UserControlledSprite Player)
        {

            switch (bossType)
            {
                case "Boss3 Body":
                // Slides in for 699 updates. At 700 the speed is zeroed and the counter jumps to
                // 731, after which it keeps counting with no further effect.
                movCounter ++;

                    if (movCounter < 700)
                    {
                        position += speed;
                    }

                    if (movCounter == 700)
                    {
                        speed = new Vector2(0, 0);
                        movCounter = 731;
                    }
                break;
                
                case "Boss3 Head":
                movCounter ++;
                attackCounter ++;

                    // Position moves on counts 1 to 199. At 200 the speed is zeroed and the
                    // counter skips past 200, so the stop runs only once.
                    if (movCounter < 200)
                    {
                        position += speed;
                    }

                    if (movCounter == 200)
                    {
                        speed = new Vector2(0, 0);
                        movCounter = 201;
                    }

                    // At 270 the part flags an attack and one bullet. It clears the bullet flag at
                    // 271 and attacking at 272, then drops back to 250 at 273, so a bullet is
                    // requested every 23 updates.
                    if (attackCounter == 270)
                    {
                        attacking = true;
                        createEnemyBullet = true;
                    }

                    if (attackCounter == 271)
                        createEnemyBullet = false;

                    if (attackCounter == 272)
                    {
                        attacking = false;
                    }
                    if (attackCounter == 273)
                    {
                        attackCounter = 250;
                    }
                break;

                case "Boss3 Spitter Up":
                      movCounter ++;
                      attackCounter ++;
                      if (movCounter < 200)
                    {
                        position += speed;
                    }

                      if (movCounter == 200)
                    {
                        speed = new Vector2(0, 0);
                        movCounter = 201;
                    }

                      // The part fires at 280, and the reset to 240 at 281 gives one bullet every
                      // 41 updates. Only attacking is cleared here; this method leaves
                      // createEnemyBullet set.
                      if (attackCounter == 280)
                      {
                          attacking = true;
                          createEnemyBullet = true;
                      }



                      if (attackCounter == 281)
                      {
                          attacking = false;
                          attackCounter = 240;
                      }

                break;

                case "Boss3 Spitter Bottom":
                      movCounter ++;
                      attackCounter ++;
                      if (movCounter < 200)
                      {
                          position += speed;
                      }

                      if (movCounter == 200)
                      {
                          speed = new Vector2(0, 0);
                          movCounter = 201;
                      }

                      if (attackCounter == 280)
                      {
                          attacking = true;
                          createEnemyBullet = true;
                      }

                      if (attackCounter == 281)
                      {
                          attacking = false;
                          // Resetting to 140 instead of 240 makes the bottom spitter fire every
                          // 141 updates, a slower rhythm than the upper one.
                          attackCounter = 140;
                      }
                break;

                case "Boss3 Beamer":
                      movCounter ++;
                    if (movCounter < 600)
                    {
                        position += speed;
                    }

                    // Once the part is parked this block runs on every update. movCounter is
                    // pinned to 600 so it climbs to 601 on the next call and lands here again,
                    // which sets beamerReady every frame.
                    if (movCounter >= 600)
                    {
                        beamerReady = true;
                        beamerCount = 0;
                        speed = new Vector2(0,0);
                        movCounter = 600;

                    }
                     // beamerOnline works as a one-shot trigger: one Update raises createBoss3Ray
                     // and clears it, so another ray needs it set again.
                     if(beamerOnline)
                    {
                        createBoss3Ray = true;
                        beamerOnline = false;


                    }
                break;
                case "Boss3 Ray":
                     movCounter ++;

                    // The ray part lives for 200 updates and then flags itself for removal, with
                    // its contact damage reset to 1 every frame.
                    meleeDamage= 1;
                    if (movCounter == 200)
                    {
                        beamerOnline = false;
                        beamerReady = true;
                        removeMe = true;
                    }

                break;
                case "Boss1 Body":
                
                
                
                // The sine term is added to position on each update rather than assigned, so it
                // acts as a vertical velocity. With radius 0.5 the part drifts at most 0.5 units
                // per update. At 60 updates per second, angle grows by about 1 per second, so one
                // up-and-down swing takes about 6.3 seconds.
                position.Y += center_y + (float)Math.Sin(angle) * radius;
               angle += 1f *  (float)(gameTime.ElapsedGameTime.TotalSeconds);

                movCounter ++;
                
                if(movCounter <200)
                {
                   position += speed;
                   
                }
                 if(movCounter == 200)
                {
                    speed = new Vector2( 0,0);
                    movCounter = 201;  
                }
                
                    
                 base.Update(gameTime, clientBounds);
                 
                break;
                case "Boss1 Eye":
                
                position.Y += center_y + (float)Math.Sin(angle) * radius;
               angle += 1f *  (float)(gameTime.ElapsedGameTime.TotalSeconds);

                movCounter ++;
                
                if(movCounter <200)
                {
                   position += speed;
                   
                }
                 if(movCounter == 200)
                {
                    speed = new Vector2( 0,0);
                    movCounter = 201;  
                }
                 // The eye steps one sheet column on every update with no timer, wrapping to 0 at
                 // sheetSize.X. For a 4-column sheet the columns run 0, 1, 2, 3, 0.
                 currentFrame.X++;
                if (currentFrame.X < sheetSize.X) { }
                 else
                currentFrame.X = 0;

                    break;

                case "Boss1 Head":
                    
                        position.Y += center_y + (float)Math.Sin(angle) * radius;
                        angle += 1f * (float)(gameTime.ElapsedGameTime.TotalSeconds);

                        movCounter++;
                        attackCounter++;
                        // The bound here is 240, but at 200 the speed is zeroed and the counter
                        // skips to 201. So the head moves on counts 1 to 200 and adds a zero speed
                        // afterward.
                        if (movCounter < 240)
                        {
                            position += speed;
                        }

                        if (movCounter == 200)
                        {
                            speed = new Vector2(0, 0);
                            movCounter = 201;
                        }

                        // The attack cycle, in updates: 440 scream and mouth frame 1, 500 ray and
                        // ray sound raised, 501 ray request cleared, 650 attack window closed, 655
                        // ray sound stopped. At 750 the frame returns to 0 and the counter resets
                        // to 240, so the scream repeats every 510 updates.
                        if (attackCounter == 440)
                        {
                            playBoss1Scream = true;
                            currentFrame.X = 1;
                        }

                        if (attackCounter ==500)
                        {
                            attacking = true;
                            createBoss1Ray = true;
                            playBoss1RaySound = true;
                        }

                        if (attackCounter == 501)
                        {
                            createBoss1Ray = false;
                        }

                        if (attackCounter == 655)
                            playBoss1RaySound = false;

                        if (attackCounter ==650)
                        {
                            attacking = false;
                        }

                        if (attackCounter == 750)
                        {
                            currentFrame.X = 0;
                            attackCounter = 240;
                        }

                        
                        break;

                case "Boss1 Ray":
                        movCounter ++;
                        // Boss1 Ray has no case in the constructor switch, so it keeps the default
                        // vulnerable and ghost values. It removes itself after 250 updates.
                        meleeDamage =1f;
                        if (movCounter == 250)
                            removeMe = true;
                    
                break;
                
                case "Boss1 Spitter":
                    
                        position.Y += center_y + (float)Math.Sin(angle) * radius;
                        angle += 1f * (float)(gameTime.ElapsedGameTime.TotalSeconds);

                        movCounter++;
                        attackCounter++;



                        if (movCounter < 200)
                        {
                            position += speed;
                        }

                        if (movCounter == 200)
                        {
                            speed = new Vector2(0, 0);
                            movCounter = 201;
                        }

                        

                        // Fires at 300 and resets to 240 at 301, so after the first shot the
                        // spitter requests a bullet every 61 updates.
                        if (attackCounter == 300)
                        {
                            attacking = true;
                            createEnemyBullet = true;
                        }
                        if (attackCounter == 301)
                        {
                            attacking = false;
                            attackCounter = 240;
                        }

                    base.Update(gameTime, clientBounds);
                    
                break;
                
                case "Boss2 Body":
                    // Both the flag and the radius are rewritten on every update, so the radius of
                    // 5 set by the constructor becomes 0.3 from the first Update on.
                    playBoss2Loop = true;
                    radius = 0.3f;
                    position.Y += center_y + (float)Math.Sin(angle) * radius;
                    angle += 2f * (float)(gameTime.ElapsedGameTime.TotalSeconds);

                        movCounter++;
                        attackCounter++;

                        // The body fires at 60, and the >= 61 check resets the counter to 0,
                        // giving a bullet every 61 updates. It stops sliding after 149 updates.
                        if (attackCounter == 60)
                        {
                            attacking = true;
                            createEnemyBullet = true;
                        }
                        if (attackCounter >=61)
                        {
                            attacking = false;
                            attackCounter = 0;
                        }

                        if (movCounter<150)
                        {
                            position+= speed;
                        }

                        if(movCounter == 150)
                        {
                            speed = new Vector2(0,0);
                            movCounter = 151;
                        }
                        
                        
                break;
                
                case "Boss2 Eye":
                         radius = 0.3f;
                        position.Y += center_y + (float)Math.Sin(angle) * radius;
                        angle += 2f * (float)(gameTime.ElapsedGameTime.TotalSeconds);

                             movCounter++;
                             boss2eyeCounter++;
                        attackCounter ++;
                            if (movCounter < 150)
                            {
                                position+= speed;
                            }

                        if(movCounter == 150)
                        {
                            speed = new Vector2(0,0);
                            movCounter = 151;
                        }

                            // This is a 170-update blink cycle. Starting from column 0, columns 1,
                            // 2 and 3 appear at counts 100, 130 and 150, and column 0 returns at
                            // 170.
                            if (boss2eyeCounter == 100)
                            currentFrame.X++;

                            if (boss2eyeCounter == 130)
                            currentFrame.X++;

                            if (boss2eyeCounter == 150)
                            currentFrame.X++;

                            if (boss2eyeCounter == 170)
                            {
                                currentFrame.X = 0;
                                boss2eyeCounter = 0;
                            }

                            // A three-shot burst fires at 450, 455 and 460, each raising attacking
                            // for one update, and then the counter resets to 240. A new burst
                            // starts every 211 updates.
                            if (attackCounter == 450)
                            {
                                attacking = true;
                                createEnemyBullet = true;
                            }
                            if (attackCounter == 451)
                            {
                                attacking = false;
                            }

                            if (attackCounter == 455)
                            {
                                attacking = true;
                                createEnemyBullet = true;
                            }
                            if (attackCounter == 456)
                            {
                                attacking = false;
                            }

                            if (attackCounter == 460)
                            {
                                attacking = true;
                                createEnemyBullet = true;
                            }
                            if (attackCounter == 461)
                            {
                                attacking = false;
                                attackCounter = 240;
                            }
                        break;

            }

            // This step runs after the script, so its row choice takes effect: row 1 of the sheet
            // while poisoned, row 0 otherwise.
            if (poisoned)
            {
                healthValue -= poisonDamage;
                poisonCounter++;
                currentFrame.Y = 1;

                // GetPosition is read here rather than the cached poisonAnimPos, so the overlay
                // follows the part at 5 units up and left.
                poisonAnimation.position = GetPosition + new Vector2(-5, -5);
                poisonAnimation.Update(gameTime, clientBounds);
                // The poison lasts 100 poisoned updates, after which the counter starts again from
                // 0.
                if (poisonCounter == 100)
                {
                    poisoned = false;
                    poisonCounter = 0;
                }
            }
            else if (!poisoned)
                currentFrame.Y = 0;
                       
            
        }
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draws the current frame untinted, unscaled and unrotated, then draws the poison
            // overlay after it while the part is poisoned.
            spriteBatch.Draw(textureImage, position,
            currentFrameRect, Color.White, 0f,
            new Vector2(0, 0), 1f, SpriteEffects.None, 0f);

          
           if(poisoned)
                poisonAnimation.Draw(gameTime, spriteBatch);


        }
    }
}
