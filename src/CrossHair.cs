/*
 * Implements an enemy sprite that homes in on the player. On each Update it points a velocity of
 * fixed length at the player's current position, moves by it, and then runs the base Sprite
 * update. The direction property returns that same velocity. Draw renders the current sheet frame
 * with no rotation at scale 1. The homing only happens through the Update overload that takes the
 * player.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Prognosis
{
    public class CrossHair : Sprite
    {
        public Texture2D poisonTexture;
        public Animation poisonAnimation;
        public Vector2 poisonAnimPos;

        public bool attacking = false;
        int attackCounter = 0;

        public bool createEnemyBullet = false;

        public int xpValue = 50;
        public float meleeDamage = 0.1f;

        public int poisonCounter = 0;
        public bool poisonTolerant = false;

        public Vector2 blobSpeed = new Vector2(3, 0);
        public Vector2 wormSpeed = new Vector2(3, 0);
        public Vector2 toothSpeed = new Vector2(2, 0);
        public float toothCharge = 13;

        public float wormVertical = 3;
        public float toothVertical =2;

        public Vector2 defBlobSpeed = new Vector2(-3, 0);
        public Vector2 defWormSpeed = new Vector2(-3, 0);
        public Vector2 defToothSpeed = new Vector2(-2, 0);
        public float defWormVertical = 3;
        public float defToothVertical = 2;
        public float defToothCharge = 13;

        public bool poisoned = false;
        public bool startPoison = false;
        public bool endPoison = false;
        public float poisonDamage = 0.1f;

        public float _rotation = 0;
        public string enemyType = "";

        public CrossHair(
            Texture2D textureImage, Vector2 position, Point frameSize,
            int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed,
            string collisionCueName, int scoreValue, int healthValue) :
            base(
            textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize,
            speed, collisionCueName, scoreValue, healthValue)
        {
 
        }

        public CrossHair(
            Texture2D textureImage, Vector2 position, Point frameSize,
            int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed,
            int millisecondsPerFrame, string collisionCueName,
            int scoreValue, int healthValue) :
            base(
            textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize,
            speed, millisecondsPerFrame, collisionCueName, scoreValue, healthValue)
        {
 
        }

        /// <summary>
        /// Returns the velocity last set in Update; before the first Update it is the speed passed
        /// to the constructor.
        /// </summary>
        public override Vector2 direction
        {
            get
            {
                return speed;
            }
        }

        public void attack()
        {
        }

        private float angle = 1;

        public bool removeMe = false;

        public bool vulnerable = true;

        /// <summary>
        /// The heading is recomputed on every call, so the sprite follows a moving player rather
        /// than the player's position at spawn time.
        /// </summary>
        public void Update(GameTime gameTime, Rectangle clientBounds, UserControlledSprite Player)
        {
            Vector2 centered = new Vector2(GetPositionX, GetPositionY);

            // Atan2 uses screen coordinates as given, with Y growing downward: a player straight
            // to the right gives angle 0, and a player straight below gives π/2.
            angle = (float)Math.Atan2(Player.GetPositionY - centered.Y, Player.GetPositionX - centered.X);
            // Cos and sin of the angle form a unit vector, so speed has length 2 whatever the
            // distance: angle 0 gives (2, 0) and π/2 gives about (0, 2).
            speed = new Vector2((float)(Math.Cos(angle) * 2), (float)(Math.Sin(angle) * 2));

            position += speed;

            base.Update(gameTime, clientBounds);
        }

        public override void Draw(GameTime gameTime,
                                  SpriteBatch spriteBatch)
        {
            // Rotation 0 and a top-left origin mean the image is never turned toward its heading.
            spriteBatch.Draw(textureImage, position,
                currentFrameRect,
                Color.White, 0, new Vector2(0,0), 1.0f, SpriteEffects.None, 0);
        }
    }
}
