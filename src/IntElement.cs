/*
 * Represents an interface element built on Sprite, adding flags and a skill icon number that other
 * code reads and sets; it adds no behaviour of its own. Its one-argument Update does nothing and
 * does not replace Sprite.Update(GameTime, Rectangle). Calling the two-argument form therefore
 * still animates the sheet through the base class.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Prognosis
{
    public class IntElement : Sprite
    {
        public bool removeMe = false;
        public bool active = false;
        public bool selectable = true;
        public int skillIconNo = 0;

        #region Constructor

        /// <summary>
        /// Takes the default frame time from the Sprite constructor it chains to.
        /// </summary>
        public IntElement(Texture2D textureImage, Vector2 position,
            Point frameSize, int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed, string collisionCueName, int scoreValue, int healthValue)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed, collisionCueName, scoreValue, healthValue)
        {
        }

        public IntElement(Texture2D textureImage, Vector2 position,
            Point frameSize, int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed, int millisecondsPerFrame, string collisionCueName, int scoreValue, int healthValue)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed, millisecondsPerFrame,
                collisionCueName, scoreValue, healthValue)
        {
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
        public void Update(GameTime gameTime)
        {
        }


        #endregion

    }
}
