/*
 * Provides the shared state for boss objects: position, frame size, collision inset and speed,
 * plus rectangles derived from them for collision tests and for picking a sheet frame. Subclasses
 * supply direction and override the empty Update and Draw hooks. Position can be written directly
 * or through SetPositionX and SetPositionY, which take whole pixels.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Prognosis
{
    public abstract class Bossholder
    {
        const int defaultMillisecondsPerFrame = 16;    // 60 frames per seconds
        public Point frameSize;
        public Point currentFrame;
        public int collisionOffset;
        public int millisecondsPerFrame;
        /// <summary>
        /// Protected, so only subclasses change it; other code reads it through direction.
        /// </summary>
        protected Vector2 speed;
        public Vector2 position;

        string cueName;

        #region Properties

        public abstract Vector2 direction
        {
            get;
        }

        public string collisionCueName
        {
            get { return cueName; }
            private set { cueName = value; }
        }

        // to check for collisions
        public Rectangle collisionRect
        {
            get
            {
                // Inset by collisionOffset on each side: position (10,20), a 100x80 frame and
                // offset 5 give (15,25,90,70).
                return new Rectangle((int)position.X + collisionOffset, (int)position.Y + collisionOffset, frameSize.X - collisionOffset * 2, frameSize.Y - collisionOffset * 2);
            }
        }

        // Used to draw current animation frame
        public Rectangle currentFrameRect
        {
            get
            {
                // Source rectangle on the sheet: frame (2,1) with 100x80 frames starts at
                // (200,80).
                return new Rectangle((currentFrame.X * frameSize.X), (currentFrame.Y * frameSize.Y), frameSize.X, frameSize.Y);
            }
        }

        public Rectangle collisionRectSmall
        {
            get
            {
                // Anchored at the same top-left as collisionRect but sized from half the frame.
                // The same numbers give (15,25,40,30), so it covers only the upper-left area.
                return new Rectangle((int)position.X + collisionOffset, (int)position.Y + collisionOffset, frameSize.X / 2 - collisionOffset * 2, frameSize.Y / 2 - collisionOffset * 2);
            }
        }

        /// <summary>
        /// returns true if the sprite is located entirely to the left of the screen
        /// </summary>
        public bool IsOutOfBounds(Rectangle clientRect)
        {
            // clientRect is not consulted and only the left edge is tested; with width 177, this
            // becomes true once X is below -177.
            if (position.X < -frameSize.X)
                return true;
            return false;
        }

        public Vector2 GetPosition
        {
            get { return position; }
        }

        public int GetPositionX
        {
            get { return (int)position.X; }
        }

        public int GetPositionY
        {
            get { return (int)position.Y; }
        }

        public void SetPositionX(int _position)
        {
            // Takes whole pixels, so any fractional part of the stored X is replaced.
            position.X = _position;
        }

        public void SetPositionY(int _position)
        {
            position.Y = _position;
        }

        public int GetWidth
        {
            get { return frameSize.X; }
        }

        public int GetHeight
        {
            get { return frameSize.Y; }
        }

        #endregion

        #region Constructors

        public int timeSinceLastFrame = 0;
        public Vector2 _origin = new Vector2(0f, 0f);

        /// <summary>
        /// Neither millisecondsPerFrame nor currentFrame is set here, so both keep their zero
        /// defaults.
        /// </summary>
        public Bossholder(Vector2 position, Point frameSize,
            int collisionOffset, Vector2 speed)
        {
            this.position = position;
            this.frameSize = frameSize;
            this.collisionOffset = collisionOffset;
            this.speed = speed;
        }
        #endregion

        #region Update and Draw

        /// <summary>
        /// Update the sprite
        /// </summary>
        public virtual void Update(GameTime gameTime, Rectangle clientBounds)
        {
        }

        /// <summary>
        /// draws the sprite, should be called during Draw inside game class
        /// </summary>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
        }

        #endregion

    }
}
