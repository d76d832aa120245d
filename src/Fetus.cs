/*
 * Defines a fetus enemy whose own Update, with the base-class signature, runs a fixed script by
 * counting calls. It drifts in, stops at 100 updates and leaves to the left at 300. It also opens
 * a 50-update attack window every 250 updates. It passes a null type to Enemy, so none of Enemy's
 * per-type settings or cases apply.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Prognosis
{
    public class Fetus : Enemy
    {
        /// <summary>
        /// Declared again here, these hide the Enemy members of the same names, so Fetus keeps its
        /// own attack state and timers.
        /// </summary>
        public bool attacking = false;
        private int movCounter = 0;
        private int attackCounter = 0;
        public bool createEnemyBullet = false;

        /// <summary>
        /// The null type matches no case in Enemy's constructor switch, so xpValue stays 50 and
        /// meleeDamage 0.1 until Update sets 0.5.
        /// </summary>
        public Fetus(Texture2D textureImage, Texture2D animTexture, Vector2 position, Point frameSize, int collisionOffset,
            Point currentFrame, Point sheetSize, Vector2 speed, string collisionCueName, int scoreValue, int healthValue)
            : base(textureImage, animTexture, position, frameSize, collisionOffset, currentFrame, sheetSize, speed, collisionCueName, scoreValue, healthValue,null)
        {
        }

        public Fetus(Texture2D textureImage, Texture2D animTexture, Vector2 position, Point frameSize, int collisionOffset,
            Point currentFrame, Point sheetSize, Vector2 speed, int millisecondsPerFrame, string collisionCueName, int scoreValue, int healthValue)
            : base(textureImage, animTexture, position, frameSize, collisionOffset, currentFrame, sheetSize, speed, millisecondsPerFrame, collisionCueName, scoreValue, healthValue,null)
        {
        }

        public override Vector2 direction
        {
            get { return speed; }
        }

        public void attack()
        {
            createEnemyBullet = true;
        }

        public override void Update(GameTime gameTime, Rectangle clientBounds)
        {
            this.meleeDamage = 0.5f;

            if (!attacking)
            {
                currentFrame.X = 0;
                currentFrame.Y = 0;
            }
            else if (attacking)
                currentFrame.X = 1;

            movCounter++;
            attackCounter++;

            // Moves once per update at speed; after 300 updates that is 2 px left.
            position += direction;
            if (movCounter == 100)
            {
                speed = new Vector2(0, 0);
            }

            if (movCounter == 300)
            {
                speed = new Vector2(-2f, 0);
            }

            // Raises the flag once at count 200 and never clears it itself. Column 1 shows the
            // attack until 250 resets the counter.
            if (attackCounter == 200)
            {
                attacking = true;
                createEnemyBullet = true;
            }
            if (attackCounter == 250)
            {
                attacking = false;
                attackCounter = 0;
            }
        }
    }
}
