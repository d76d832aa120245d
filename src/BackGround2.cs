/*
 * Draws a background sprite whose opacity can flicker. When dynamic is set, each Update drifts the
 * position by speed. It also runs a six-step flutter cycle that lowers and then raises
 * noiseStrength by a randomly chosen step, clamped to the 0 to 1 range. Every Update also advances
 * the frame column along the first row of the sheet by elapsed time. Draw tints the frame with
 * white scaled by noiseStrength, so noiseStrength works as the drawn opacity.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Prognosis
{
    public class BackGround2 : Sprite
    {
        public Random rnd1;

        public bool removeMe = false;
         public string type = "";

         public float noiseStrength = 0.2f;

         public bool dynamic = false;
         public int flutterCount = 0;

         public float flutterRate = 0.01f;
       
        
        public  BackGround2(Texture2D textureImage, string _type, Vector2 position,
       Point frameSize, int collisionOffset, Point currentFrame,
       Point sheetSize, Vector2 speed, string collisionCueName,
       int scoreValue, int healthValue)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed,
       collisionCueName, scoreValue, healthValue)
        {
            type = _type;

            rnd1 = new Random();
        }


        public BackGround2(Texture2D textureImage, string _type, Vector2 position,
       Point frameSize, int collisionOffset, Point currentFrame,
       Point sheetSize, Vector2 speed, int millisecondsPerFrame,
            string collisionCueName, int scoreValue, int healthValue)
            : base(textureImage, position, frameSize, collisionOffset, currentFrame, sheetSize, speed,
            millisecondsPerFrame, collisionCueName, scoreValue, healthValue)
        {
            type = _type;

            rnd1 = new Random();
        }

        
    public override Vector2 direction
        {
            get { return speed; }
        }
        

        public override void Update(GameTime gameTime, Rectangle clientBounds)
        {
            if(dynamic)
            {
                position += speed;

                // A new step is drawn only at the start of each cycle. Next(1, 9) excludes 9, so
                // the step is one of 0.01 through 0.08.
                if(flutterCount == 0)
                {
                    flutterRate = rnd1.Next(1,9)/100f;
                }


                // Trace with noiseStrength 0.2 and step 0.05: counts 1 and 2 give 0.15 and 0.10,
                // and counts 3 to 5 give 0.15, 0.20 and 0.25. Count 6 resets the cycle without
                // changing the value, so each cycle nets one step upward until clamped.
                flutterCount++;
                if(flutterCount>= 0 && flutterCount <3)
                {
                    noiseStrength -= flutterRate;
                }

                else if (flutterCount >= 3 && flutterCount <6)
                {
                    noiseStrength += flutterRate;
                }

                else if (flutterCount >= 6)
                {
                    flutterCount = 0;
                }

                if (noiseStrength < 0)
                    noiseStrength = 0f;
                else if (noiseStrength > 1)
                    noiseStrength = 1f;


            }
            
            currentFrame.Y = 0;
            timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;
            if (timeSinceLastFrame > millisecondsPerFrame)
            {
                // Leftover milliseconds are dropped rather than carried over, so the frame
                // advances at most once per Update.
                timeSinceLastFrame = 0;
                ++currentFrame.X;

                if (currentFrame.X < sheetSize.X)
                {

                }
                else
                {
                    currentFrame.X = 0;

                }
            }
        }
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            
            
            spriteBatch.Draw(textureImage, position,
            currentFrameRect, Color.White * noiseStrength);
        }

    }
}
