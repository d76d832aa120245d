using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Prognosis
{
    /// <summary>
    /// Sheet animation that moves by its speed. An "explosion" plays its sheet once and then sets
    /// removeMe; other types, such as the poison overlay, loop.
    /// </summary>
    public class Animation : Sprite
    {
        public string type = "";
        public bool removeMe = false;

        public Animation(Texture2D textureImage, string _type, Vector2 position, Point frameSize,
            int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed,
            int millisecondsPerFrame, string collisionCueName, int scoreValue, int healthValue)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed,
            millisecondsPerFrame, collisionCueName, scoreValue, healthValue)
        {
            type = _type;
        }

        public override Vector2 direction
        {
            get { return speed; }
        }

        public override void Update(GameTime gameTime, Rectangle clientBounds)
        {
            position += direction;
            Point lastFrame = currentFrame;
            base.Update(gameTime, clientBounds);
            if (type == "explosion" && currentFrame == Point.Zero && lastFrame != Point.Zero)
                removeMe = true;
        }
    }
}
