/*
 * Draws a UFO fuel gauge with a needle sprite, and the constructor registers both in the "UI"
 * list. Each update moves the needle onto the gauge and eases a displayed fuel fraction toward the
 * real one. That fraction maps onto a needle sweep from -125 to 125 degrees. FlashRed tints the
 * gauge red for a short spell that Update counts down.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Farmageddon
{
    class FuelGuage : Sprite
    {
        private float MinDegrees = -125;
        private float MaxDegrees = 125;
        private UFO mUFO;
        private Sprite Needle;
        private float PercentTween;
        private float FlashCounter;
        private float FlashDuration;

        public FuelGuage(UFO ufo, Texture2D tex, Texture2D NeedleTex,Dictionary<string,List<Sprite>> UIList) : base(tex)
        {
            mUFO = ufo;
            Needle = new Sprite(NeedleTex);
            Z = .001f;
            Needle.Z = 0;
            UIList["UI"].Add(this);
            UIList["UI"].Add(Needle);
            Scale = .8f;
            Needle.Scale = .8f;
            PercentTween = mUFO.fuel / mUFO.MaxFuel;
            FlashDuration = 1;
            FlashCounter = FlashDuration;
        }

        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {

            Needle.Pos = Pos;

            var magnitude = Math.Abs(MinDegrees) + Math.Abs(MaxDegrees);
            // Closes a tenth of the remaining gap each update, so going from full to empty shows
            // 0.9, then 0.81, and so on.
            PercentTween += (mUFO.fuel / mUFO.MaxFuel - PercentTween) / 10;

            // A fraction of 0.5 gives 0.5 * 250 - 125 = 0 degrees, 0 gives -125, and 1 gives 125.
            Needle.Rotation = DegreeToRadian(PercentTween * magnitude - magnitude / 2);

            if (FlashCounter < FlashDuration)
            {
                DrawColor = Color.Red;
                FlashCounter++;
            }
            else
            {
                DrawColor = Color.White;
            }

            base.Update(Pad, SpriteList);
        }

        public override void Draw(SpriteBatch Batch)
        {
            Batch.Draw(Graphic, Bounds(), null, DrawColor,0, RelOrigin, SpriteEffects.None, 1);
            Needle.Draw(Batch);
        }

        private float DegreeToRadian(float degree)
        {
            return degree * (float)(Math.PI / 180);
        }

        public void FlashRed()
        {
            // A flash already running is not restarted. With FlashDuration at 1, the gauge stays
            // red for exactly one update.
            if (FlashCounter == FlashDuration)
            {
                FlashCounter = 0;
            }
        }
    }
}
