/*
 * Shows a brief pop-up graphic. Each Update counts toward Lifespan, grows the scale, and keeps the
 * first gamepad vibrating while the sprite is visible. Draw jitters the sprite's position so it
 * appears to shake.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;

namespace Farmageddon
{
    class Action : Sprite
    {
        int counter;
        System.Random r;
        public int Lifespan = 10;
        public Action(Texture2D Texture, int duration)
            : base(Texture)
        {
            Lifespan = duration;
            r = new Random();
            ShouldDraw = true;
        }
        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            if (ShouldDraw)
            {
                // Post-increment compares the old count, so with a duration of 30 the sprite stays
                // visible for 31 updates and hides on the next one.
                if (counter++ >= Lifespan)
                {
                    ShouldDraw = false;
                }
            }

            Scale += 0.04f;

            if (ShouldDraw)
            {
                GamePad.SetVibration(PlayerIndex.One, 0.5f, 0.5f);
            }
            else
            {
                GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
            }
        }
        public override void Draw(SpriteBatch Batch)
        {
            if (ShouldDraw)
            {
                Rectangle R = Bounds();
                // Random.Next excludes its upper bound, so each axis shifts by -10 to 9 pixels on
                // every frame.
                R.X = R.X + r.Next(-10, 10);
                R.Y = R.Y + r.Next(-10, 10);
                Batch.Draw(Graphic, R, null, Color.White, Rotation, RelOrigin, SpriteEffects.None, 0);

            }
        }
    }
}
