using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Prognosis
{
    /// <summary>
    /// Horizontal HUD bar (experience) drawn cut to the value in pixels.
    /// </summary>
    public class InterfaceBar2 : Sprite
    {
        public string type = "";

        public InterfaceBar2(Texture2D textureImage, string _type, Vector2 position,
            Point frameSize, int collisionOffset, Point currentFrame, Point sheetSize, Vector2 speed,
            string collisionCueName, int scoreValue, int healthValue)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed,
            collisionCueName, scoreValue, healthValue)
        {
            type = _type;
        }

        public override Vector2 direction
        {
            get { return speed; }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, int value)
        {
            // Clamped to 0..frameSize.X so the source rectangle never reaches past the frame: with
            // a 100-wide frame, 150 draws all 100 pixels and a negative value draws nothing.
            int width = MathHelper.Clamp(value, 0, frameSize.X);
            spriteBatch.Draw(textureImage, position, new Rectangle(0, 0, width, frameSize.Y), Color.White);
        }
    }
}
