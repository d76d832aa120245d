using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Prognosis
{
    /// <summary>
    /// One filled cell of a tile map, drawn as a still sprite. Its owner scrolls it.
    /// </summary>
    public class Tile : Sprite
    {
        public Tile(Texture2D textureImage, Vector2 position, Point frameSize)
            : base(textureImage, position, frameSize, 0, new Point(0, 0), new Point(1, 1),
            Vector2.Zero, null, 0, 0)
        {
        }

        public override Vector2 direction
        {
            get { return speed; }
        }
    }
}
