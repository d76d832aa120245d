/*
 * Draws a looping background sprite whose visibility is set by noiseStrength, and animates it
 * across the first row of its sheet. For special instances, Update raises noiseStrength by 0.1 per
 * call while activated, clears activated near 0.5 and then fades the value back to 0. appear() is
 * a separate ramp that peaks near 0.8 and then leaves the value where it is. Draw multiplies the
 * white tint by noiseStrength, so both ramps directly control how faint the sprite looks.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Prognosis
{
    public class BackGround : Sprite
    {
        public bool removeMe = false;
        public string type = "";
        /// <summary>
        /// Starts at 0.05, so the sprite is faint from the start; a special sprite that is not
        /// activated drops to 0 on its first Update.
        /// </summary>
        public float noiseStrength = .05f;
        public bool activated = false;
        public bool special = false;

        #region Constructor

        public BackGround(Texture2D textureImage, string _type, Vector2 position,
            Point frameSize, int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed, string collisionCueName, int scoreValue, int healthValue)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed, collisionCueName, scoreValue, healthValue)
        {
            type = _type;
        }

        public BackGround(Texture2D textureImage,string _type, Vector2 position,
            Point frameSize, int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed, int millisecondsPerFrame, string collisionCueName, int scoreValue, int healthValue)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed, millisecondsPerFrame,
                collisionCueName, scoreValue, healthValue)
        {
            type = _type;
        }
        #endregion

        #region Properties

        public override Vector2 direction
        {
            get { return speed; }
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Update the sprite
        /// </summary>
        public override void Update(GameTime gameTime, Rectangle clientBounds)
        {
            // The row stays at 0. The column advances once the accumulated time exceeds
            // millisecondsPerFrame and wraps at sheetSize.X, whereas Sprite.Update would also step
            // rows.
            currentFrame.Y = 0;
            timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
            if (timeSinceLastFrame > millisecondsPerFrame)
            {
                timeSinceLastFrame = 0;
                ++currentFrame.X;
                if (currentFrame.X >= sheetSize.X)
                {
                    currentFrame.X = 0;
                }
            }

            if (special)
            {
                if (activated)
                {
                    noiseStrength += 0.1f;
                }

                // Trace from 0.05 with activated set: 0.15, 0.25, 0.35, 0.45. About 0.55 then
                // trips this check, which clears activated and subtracts 0.1, and the block below
                // subtracts another 0.1 in the same call, leaving about 0.35. Later calls drop it
                // 0.1 at a time until it is clamped at 0.
                if (noiseStrength >= 0.5f)
                {
                    activated = false;
                    noiseStrength -= 0.1f;
                    if (noiseStrength <= 0)
                        noiseStrength = 0;
                }
                if (!activated)
                {
                    noiseStrength -= 0.1f;
                    if (noiseStrength <= 0)
                        noiseStrength = 0;
                }
            }
        }

        public void appear()
        {
            if (activated)
            {
                noiseStrength += 0.1f;
            }

            // appear has no fade step of its own for the inactive case. Once about 0.85 is reached
            // it drops to about 0.75 and stays there unless Update, for special sprites, lowers
            // it.
            if (noiseStrength >= 0.8f)
            {
                activated = false;
                noiseStrength -= 0.1f;
                if (noiseStrength <= 0)
                    noiseStrength = 0;
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(textureImage, position,
                currentFrameRect, Color.White * noiseStrength, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 0);
        }


        #endregion

    }
}
