/*
 * Holds the state shared by drawable game objects: texture, position, sheet layout, speed, health
 * and score, plus a CPU copy of the texture pixels used for per-pixel tests through GetColorAt.
 * Both constructors copy the texture pixels into textureData, and loadColorData repeats that copy.
 * The default Update steps through the sheet row by row on a timer, and Draw renders the current
 * frame rectangle at position. Subclasses override these and supply direction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Prognosis
{
    public abstract class Sprite
    {
        /// <summary>
        /// Used by the shorter constructor. At 60 updates per second each elapsed reading is 16 ms,
        /// so the strict greater-than test in Update advances a frame every second update.
        /// </summary>
        const int defaultMillisecondsPerFrame = 16;    // 60 frames per seconds
        public Texture2D textureImage;
        public Point frameSize;
        public Point currentFrame;
        public Point sheetSize;
        public int collisionOffset;
        public int millisecondsPerFrame;
        public Vector2 speed;
        public Vector2 position;
        /// <summary>
        /// Pixels of the whole sheet in row-major order, with Width*Height entries. It must be
        /// reloaded whenever textureImage is replaced, or GetColorAt reads the old pixels.
        /// </summary>
        public Color[] textureData;
        public Color[] currentColorData;

        string cueName;

        int score;
        /// <summary>
        /// Health is stored as a float although the constructors take an int. maxHealth is not set
        /// by either constructor and starts at 0.
        /// </summary>
        float health, maxHealth;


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

        public int scoreValue
        {
            get { return score; }
            protected set { score = value; }
        }

        public float healthValue
        {
            get { return health; }
            set { health = value; }
        }

        public float maxHealthValue
        {
            get { return maxHealth; }
            set { maxHealth = value; }
        }

        // to check for collisions
        public Rectangle collisionRect
        {
            get
            {
                // Inset by collisionOffset on every side, so offset 5 on a 100x80 frame gives a
                // 90x70 box.
                return new Rectangle((int)position.X + collisionOffset, (int)position.Y + collisionOffset, frameSize.X - collisionOffset * 2, frameSize.Y - collisionOffset * 2);
            }
        }

        // Used to draw current animation frame
        public Rectangle currentFrameRect
        {
            get
            {
                return new Rectangle((currentFrame.X * frameSize.X), (currentFrame.Y * frameSize.Y), frameSize.X, frameSize.Y);
            }
        }

        public Rectangle collisionRectSmall
        {
            get
            {
                // Half the frame size minus twice the offset, anchored at the inset top-left; a
                // 100x80 frame with offset 5 gives 40x30.
                return new Rectangle((int)position.X + collisionOffset, (int)position.Y + collisionOffset, frameSize.X / 2 - collisionOffset * 2, frameSize.Y / 2 - collisionOffset * 2);
            }
        }

        /// <summary>
        /// returns true if the sprite is located entirely to the left of the screen
        /// </summary>
        public bool IsOutOfBounds(Rectangle clientRect)
        {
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

        /// <summary>
        /// Chains to the full constructor with the 16 ms default frame time, then reads the texture
        /// pixels into a fresh array.
        /// </summary>
        public Sprite(Texture2D textureImage, Vector2 position,
            Point frameSize, int collisionOffset, Point currentFrame, Point sheetSize,
            Vector2 speed, string collisionCueName, int scoreValue, int healthValue)
            : this(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed,
            defaultMillisecondsPerFrame, collisionCueName, scoreValue, healthValue)
        {
            textureData = new Color[textureImage.Width * textureImage.Height];
            textureImage.GetData(textureData);
        }

        public int timeSinceLastFrame = 0;
        public Vector2 _origin = new Vector2(0f, 0f);
        public bool hit = false;
        public bool hitByBloodRay = false;

        public bool cantGoUp = false;
        public bool cantGoDown = false;
        public bool cantGoLeft = false;
        public bool cantGoRight = false;

        public Sprite(Texture2D textureImage, Vector2 position, Point frameSize,
            int collisionOffset, Point currentFrame, Point sheetSize,
            Vector2 speed, int millisecondsPerFrame, string collisionCueName, int scoreValue, int healthValue)
        {
            this.textureImage = textureImage;
            this.position = position;
            this.frameSize = frameSize;
            this.collisionOffset = collisionOffset;
            this.currentFrame = currentFrame;
            this.sheetSize = sheetSize;
            this.speed = speed;
            this.collisionCueName = collisionCueName;
            this.millisecondsPerFrame = millisecondsPerFrame;
            this.scoreValue = scoreValue;
            this.healthValue = healthValue;

            textureData = new Color[textureImage.Width * textureImage.Height];
            textureImage.GetData(textureData);
        }
        #endregion

        public Color GetColorAt(int x, int y)
        {
            // Converts frame-local coordinates to sheet coordinates, then to a row-major index.
            // Frame (1,0) of 50x50 frames on a 200-wide texture maps (3,4) to (53,4), which is
            // index 53 + 4*200 = 853. x and y must lie between 0 and frameSize-1 to stay inside
            // the current frame.
            int currentFrameX = x + currentFrame.X * frameSize.X;
            int currentFrameY = y + currentFrame.Y * frameSize.Y;
            return textureData[currentFrameX + currentFrameY * textureImage.Width];
        }

        public void loadColorData()
        {
            textureData = new Color[textureImage.Width * textureImage.Height];
            textureImage.GetData(textureData);
        }

        #region Update and Draw

        /// <summary>
        /// Update the sprite
        /// </summary>
        public virtual void Update(GameTime gameTime, Rectangle clientBounds)
        {
            // ElapsedGameTime.Milliseconds is the millisecond component of the time span, which
            // equals the whole elapsed time when a frame is shorter than a second.
            timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;

            if (timeSinceLastFrame > millisecondsPerFrame)
            {
                timeSinceLastFrame = 0;
                ++currentFrame.X;
                // Frames run left to right, then down a row, then back to the top. On a 3x2 sheet,
                // (2,0) goes to (0,1) and (2,1) goes to (0,0).
                if (currentFrame.X >= sheetSize.X)
                {
                    currentFrame.X = 0;
                    ++currentFrame.Y;
                    if (currentFrame.Y >= sheetSize.Y)
                        currentFrame.Y = 0;
                }
            }
        }

        /// <summary>
        /// draws the sprite, should be called during Draw inside game class
        /// </summary>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Drawn at full scale with no rotation, a white tint and layer depth 0, using _origin
            // as the pivot.
            spriteBatch.Draw(textureImage, position,
                currentFrameRect, Color.White, 0f, _origin, 1f, SpriteEffects.None, 0);
        }

        #endregion

    }
}
