using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Prognosis
{
    /// <summary>
    /// Vertical HUD bar (health or energy) drawn cut to the value in pixels. A rotation of 3.14
    /// turns it over, so the health bar grows upward from its position.
    /// </summary>
    public class InterfaceBar : Sprite
    {
        public string type = "";
        public float rotation;

        public InterfaceBar(Texture2D textureImage, string _type, Vector2 position,
            Point frameSize, int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed,
            string collisionCueName, int scoreValue, int healthValue, float _rotation)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed,
            collisionCueName, scoreValue, healthValue)
        {
            type = _type;
            rotation = _rotation;
        }

        public override Vector2 direction
        {
            get { return speed; }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, int value)
        {
            int height = MathHelper.Clamp(value, 0, frameSize.Y);
            spriteBatch.Draw(textureImage, position, new Rectangle(0, 0, frameSize.X, height),
                Color.White, rotation, Vector2.Zero, 1f, SpriteEffects.None, 0);
        }
    }
}
