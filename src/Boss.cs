/*
 * Builds a boss from its textures, with the type string choosing which parts are created; for
 * Boss1 the constructor adds a single body part to bpList. Each Update moves the boss according to
 * its type and passes the update on to every part. It also runs a poison timer that shows a
 * looping poison animation at the boss for 100 updates. Draw renders only the poison animation and
 * the parts, not a texture of the boss object itself.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Prognosis
{
    public class Boss : Bossholder
    {
        Texture2D boss1Body, boss1Head, boss1Spitter;
        public Texture2D poisonTexture;
        public Animation poisonAnimation;
        public Vector2 poisonAnimPos;

        public List<Bosspart> bpList = new List<Bosspart>();

        public bool attacking = false;
        public bool createEnemyBullet = false;
        public int xpValue = 50;
        public float meleeDamage = 0.1f;
        public int poisonCounter = 0;

        /// <summary>
        /// The def vectors below hold the leftward (negative X) counterparts of these speeds.
        /// </summary>
        public Vector2 blobSpeed = new Vector2(3f, 0f), wormSpeed = new Vector2(3, 0),
            toothSpeed = new Vector2(2, 0);
        public Vector2 defBlobSpeed = new Vector2(-3f, 0), defWormSpeed = new Vector2(-3f, 0),
            defToothSpeed = new Vector2(-2f, 0);
        public float defWormVertical = 3f, defToothVertical = 2f, defToothCharge = 13f;
        public bool vulnerable = false, poisoned = false, startPoison = false, endPoison = false;
        public float poisonDamage = 0.1f;

        public float _rotation = 0f;

        public string bossType = "";
        /// <param name="_bossType">Type of boss, e.g. "Boss1" or "Boss2".</param>
        public Boss(Texture2D _boss1Head, Texture2D _boss1Body, Texture2D _boss1Spitter, Texture2D _poisonAnim, Vector2 position,
            Point frameSize, int collisionOffset, Vector2 speed, string _bossType)
            : base(position, frameSize, collisionOffset, speed)
        {
            //TYPE OF BOSS FOR AI PURPOSES
            bossType = _bossType;

            boss1Body = _boss1Body;
            boss1Head = _boss1Head;
            boss1Spitter = _boss1Spitter;
            // Vector2 is a value type, so this copy only seeds the animation's starting point;
            // Update later sets poisonAnimation.position directly.
            poisonAnimPos = this.position;

            poisonTexture = _poisonAnim;
            poisonAnimation = new Animation(poisonTexture, "poison", poisonAnimPos, new Point(100, 100), 10,
                new Point(0, 0), new Point(3, 2), new Vector2(0, 0), 200, "hitSound", 0, 0);

           

            //MAP SPECIFIC CASE ADD TEXTURES

            switch (bossType)
            {
                case "Boss1":
                    initBoss1();
                    break;

                case "Boss2":
                    break;
            }
        }

        public void initBoss1()
        {
            // The body part starts at the boss's current position. A boss type without a case here
            // gets no parts, so Draw shows nothing for it beyond the poison effect.
            bpList.Add(new Bosspart(boss1Body, poisonTexture, position, new Point(177, 700),
            0, new Point(0, 0), new Point(1, 1), 
            new Vector2(-1, 0), 100, "hitSound", 50, 80, "Boss1 Body"));

            
        }

        public override Vector2 direction
        {
            get { return speed; }
        }

        /// <summary>
        /// Raises the bullet request flag.
        /// </summary>
        public void attack()
        {
            createEnemyBullet = true;
        }

        public void Update(GameTime gameTime, Rectangle clientBounds, UserControlledSprite Player)
        {
            switch (bossType)
            {
                case "Boss1":
                    position += speed;
                    // Boss1 slides in until its right edge reaches x = 1024; while the edge is
                    // still beyond that line, the boss moves a second time this update. Otherwise
                    // it stops and snaps flush. Example with width 177, X 900 and speed (-1,0): X
                    // goes 898, 896 and so on, until a move brings it to 847 and the edge is
                    // exactly 1024; then speed becomes zero and X is set to 847.
                    if (GetWidth + GetPositionX > 1024)
                    {
                        position += speed;
                    }
                    else
                    {
                        speed = new Vector2(0, 0);
                        SetPositionX(1024 - GetWidth);
                    }
                    break;

                case "Boss1 Head":
                    break;


                // WORM2 sets melee damage to 0.2 on every update and moves by speed with no edge
                // stop.
                case "WORM2": //MINI WORM
                    position += speed;
                    meleeDamage = 0.2f;
                    base.Update(gameTime, clientBounds);
                    break;
            }

            // Every part receives the same player reference. The boss does not reposition its
            // parts here, so they follow it only through their own Update.
            for (int i = 0; i < bpList.Count; i++)
            {
                bpList[i].Update(gameTime, clientBounds, Player);
            }

            if (poisoned)
            {
                poisonCounter++;
                currentFrame.Y = 1;

                poisonAnimation.position = GetPosition + new Vector2(-5, -5);

                poisonAnimation.Update(gameTime, clientBounds);

                // The counter counts Update calls, not time, so the effect lasts 100 updates
                // whatever their length. Setting poisoned again during the effect does not restart
                // the count.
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
            // The poison animation is drawn before the parts.
            if (poisoned)
                poisonAnimation.Draw(gameTime, spriteBatch);

            foreach (Bosspart bp in bpList)
                bp.Draw(gameTime, spriteBatch);
                
        }

    }
}
