/*
 * Moves a pickup left by one pixel per update while bobbing it vertically on a sine wave around
 * the Y it was created at. The type number picks the sheet row: 0 animates row 0 and 1 animates
 * row 1. Any other value keeps the frame it was given while still moving.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Prognosis
{
    public class PowerUp : Sprite
    {
        public int type;
        public bool removeMe = false;
        /// <summary>
        /// Vertical centre of the bob, captured at construction. Update overwrites position.Y from
        /// it on every call, so changes made to Y elsewhere do not last.
        /// </summary>
        private float center_y;
        /// <summary>
        /// radius is the bob amplitude in pixels.
        /// </summary>
        private float angle = 1f, radius = 10f;

        #region Constructor

        public PowerUp(Texture2D textureImage, int _type, Vector2 position,
            Point frameSize, int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed, string collisionCueName, int scoreValue, int healthValue)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed, collisionCueName, scoreValue, healthValue)
        {
            type = _type;
            center_y = position.Y;
        }

        public PowerUp(Texture2D textureImage, int _type, Vector2 position,
            Point frameSize, int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed,
            int millisecondsPerFrame, string collisionCueName, int scoreValue, int healthValue)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed, millisecondsPerFrame,
                collisionCueName, scoreValue, healthValue)
        {
            type = _type;
            center_y = position.Y;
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
            // Y is computed from the angle before the angle advances. The first call uses angle 1,
            // placing the pickup about 8.4 pixels below its centre on screen. At 5 radians per
            // second a full bob takes about 1.26 seconds and spans the centre minus 10 to plus 10
            // pixels.
            position.Y = center_y + (float)Math.Sin(angle) * radius;
            angle += 5f * (float)gameTime.ElapsedGameTime.TotalSeconds;

            // The leftward step happens once per call and is not scaled by elapsed time.
            position.X += -1f;
            switch (type)
            {
                case 0://HEALTH POWERUP
                    currentFrame.Y = 0;
                    // Time past the threshold is dropped when the counter resets. With the default
                    // 16 ms and 60 updates per second, Milliseconds reads 16, which is not above
                    // 16, so the frame advances every second update.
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
                    break;

                case 1://SPEED
                    currentFrame.Y = 1;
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
                    break;
            }
        }

        #endregion

    }
}
