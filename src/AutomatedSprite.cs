/*
 * Moves a sprite in a straight line at a constant per-update velocity. direction reports the speed
 * vector, and Update adds it to the position before passing the same time and bounds to the base
 * Sprite update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
 
namespace Prognosis
{
    public class AutomatedSprite : Sprite
    {
        public AutomatedSprite(Texture2D textureImage, Vector2 position,
           Point frameSize, int collisionOffset, Point currentFrame,
           Point sheetSize, Vector2 speed, string collisionCueName,
           int scoreValue, int healthValue)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed,
           collisionCueName, scoreValue, healthValue)
        {
        }

        /// <summary>
        /// Same as the first constructor, but forwards an explicit frame duration in milliseconds
        /// to the base class.
        /// </summary>
        public AutomatedSprite(Texture2D textureImage, Vector2 position,
            Point frameSize, int collisionOffset, Point currentFrame,
            Point sheetSize, Vector2 speed, int millisecondsPerFrame,
            string collisionCueName, int scoreValue, int healthValue)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed,
            millisecondsPerFrame, collisionCueName, scoreValue, healthValue)
        {
        }

        public override Vector2 direction
        {
            get { return speed; }
        }

        public override void Update(GameTime gameTime, Rectangle clientBounds)
        {
            // Movement is counted per call, not per elapsed time. A speed of (2, 0) moves the
            // sprite 2 units right on every Update, whatever the frame length.
            position += direction;
                base.Update(gameTime, clientBounds);
        }
    }
}
