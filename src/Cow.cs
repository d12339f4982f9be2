/*
 * Models a cow that stands on a planet, wanders back and forth near its start position, flips its
 * sprite to face the way it walks and cycles through four animation frames. Update advances a
 * 72-tick counter that drives animateCow, then moves the cow only while it is in the Meander
 * state, before handing off to the base sprite update. Abduction and removal report back to the
 * owning farm, so SetFarm must be called before RemoveCow or SetAbducted.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Farmageddon
{
    internal class Cow : PlanetSprite
    {
        public enum cowState { Meander, Abducted, DoneAbducted };


        public Color CowColor;
        public cowState state;
        

        private Random r = new Random();

        protected float tolerance;
        protected Boolean left;
        public Boolean abducted;

        private Farm mFarm;

        protected Texture2D[] mFrames;

        protected ContentManager mContent;

        protected int counter;

        public Cow(Texture2D Texture, Planet Parent, ContentManager content)
            : base(Texture, Parent)
        {
            
            state = cowState.Meander;
            this.Scale = .1f;
            this.mContent = content;
            mFrames = globals.mCowFrames;

            CowColor = Color.White;
            // The origin sits half the planet's diameter below the cow's scaled centre, so
            // changing Rotation swings the cow around a point that far beneath it rather than
            // spinning it in place.
            RelOrigin = new Vector2(Graphic.Width * Scale / 2, Graphic.Height * Scale / 2 + Planet.Diameter() / 2);
        }

        public override void Update(GamePadState Pad, Dictionary<String, List<Sprite>> SpriteList)
        {
            counter++;

            if (counter >= 72)
            {
                counter = 0;
            }

            if (counter % 12 == 0)
            {
                animateCow(counter);
            }

            if (state == cowState.Meander)
            {
                MeanderingCow();
            }

            base.Update(Pad, SpriteList);
        }

        protected void MeanderingCow()
        {
            Rotation = PlanetPos + Planet.Rotation;
            // Only the sign of HClampToStartPos is used: positive turns the cow left, negative
            // turns it right, and zero keeps the current heading.
            if (HClampToStartPos(this.tolerance) > 0) {
                this.left = true;
            }
            else if (HClampToStartPos(this.tolerance) < 0) {
                this.left = false;
            }

            // Each step is a random fraction in [0, 1) of 0.1 degrees plus Speed, converted to
            // radians, and walking left decreases PlanetPos.
            if (this.left)
            {
                PlanetPos -= (float)r.NextDouble() * DegreeToRadian(.1f + this.Speed);
            }
            else
            {
                PlanetPos += (float)r.NextDouble() * DegreeToRadian(.1f + this.Speed);
            }
        }

        public override void Draw(SpriteBatch Batch)
        {
            if (drawCounter <= 2)
                drawCounter++;
            // ShouldDraw turns on only when drawCounter reaches 2, and the counter stops growing
            // once it passes 2.
            if (drawCounter == 2)
                ShouldDraw = true;

            if (ShouldDraw)
            {
                SpriteEffects se = this.left ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
                Batch.Draw(Graphic, Bounds(), null, CowColor, Rotation, RelOrigin, se, Z);
            }
        }

        public void setTolerance(float toSet)
        {
            tolerance = DegreeToRadian(toSet);
        }
        internal void setTolerance()
        {
            // Gives a random tolerance in [0.01, 0.1), stored as is, without the degree-to-radian
            // conversion the other overload applies.
            this.tolerance = ((float)this.r.NextDouble() * .09f) + .01f;
        }

        public float GetTolerance()
        {
            return tolerance;
        }

        public void ToggleLeft()
        {
            left = !left;
        }

        public void RemoveCow()
        {
            mFarm.RemoveFromCowTotal();
        }

        public void SetFarm(Farm f)
        {
            mFarm = f;
        }

        public void SetAbducted()
        {
            abducted = true;
            mFarm.RemoveFromCowTotal();
        }

        /// <summary>
        /// Maps counter ticks to frames so that the 72-tick cycle plays frames 0, 1, 2, 3, 2, 1;
        /// any other counter value leaves the current frame showing.
        /// </summary>
        protected void animateCow(int counter)
        {
            if (counter == 0)
                this.Graphic = mFrames[0];
            if (counter == 12 || counter == 60)
                this.Graphic = mFrames[1];
            if (counter == 24 || counter == 48)
                this.Graphic = mFrames[2];
            if (counter == 36)
                this.Graphic = mFrames[3];
        }
    }
}
