using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Prognosis
{
    /// <summary>
    /// One line of menu or HUD text. The flags set by GameMenu pick its look; Draw begins and ends
    /// its own batch because GameMenu calls it outside any Begin/End.
    /// </summary>
    public class TextField
    {
        public string text;
        public Vector2 position;
        public Color color = Color.White;
        public SpriteFont font;
        public int value;
        public string type = "";
        public int matchNumber = 0;

        public bool isSelected = false;
        public bool menuSelected = false;
        public bool isHeadline = false;
        public bool isMenuItem = false;
        public bool isCategory = false;
        public bool categorySelect = false;
        public bool isFeat = false;
        public bool featOffline = true;
        public bool isPlainText = false;
        public bool isTutorial = false;
        public bool online = false;

        // Only skill lines are made with a value, and only they print it after the text.
        private bool showValue = false;

        public TextField(string text, Vector2 position, SpriteFont font)
        {
            this.text = text;
            this.position = position;
            this.font = font;
        }

        public TextField(string text, Vector2 position, SpriteFont font, int value)
            : this(text, position, font)
        {
            this.value = value;
            showValue = true;
        }

        /// <summary>
        /// Text fields hold no animation; the look is worked out from the flags in Draw.
        /// </summary>
        public void Update(GameTime gameTime)
        {
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Color shown = color;
            // A selected menu item or skill is red, the side of the selected skill is yellow, and
            // a feat is grey until its points unlock it.
            if ((isMenuItem || showValue) && isSelected)
                shown = Color.Red;
            else if (isCategory)
                shown = categorySelect ? Color.Yellow : Color.Gray;
            else if (isFeat)
                shown = featOffline ? Color.DimGray : Color.Gold;

            spriteBatch.Begin();
            spriteBatch.DrawString(font, showValue ? text + "   " + value : text, position, shown);
            spriteBatch.End();
        }
    }
}
