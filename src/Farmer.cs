/*
 * Drives a farmer that walks on the surface of a rotating planet through a four-state machine.
 * Each Update advances the walk animation, pins Rotation to the planet, checks projectile hits,
 * re-evaluates the state and then runs the behaviour for the resulting state. Patrolling farmers
 * wander around their start position within a tolerance. Angry farmers chase the first UFO in the
 * sprite list and switch to an attack every 120 updates, and knocked-out farmers wait on a timer
 * before recovering. Walk and attack frames come from the static arrays in globals, so level setup
 * must fill them before the first update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Farmageddon
{
    class Farmer : PlanetSprite
    {
        public enum FarmerState
        {
            patrol,
            angry,
            attacking,
            KO,

        }

        public FarmerState state;
        private bool left;
        protected float tolerance;
        /// <summary>
        /// Max_Health is 5 and a projectile deals 5 damage, so one hit brings Health to 0 and the
        /// CheckState call in the same Update can knock the farmer out.
        /// </summary>
        private int Health, Max_Health = 5;
        /// <summary>
        /// Number of angry updates, counted by Fire_Counter, before an attack begins.
        /// </summary>
        private const int Rate_Of_Fire = 120;
        private int Fire_Counter;
        /// <summary>
        /// Because the KO check compares the value before incrementing, recovery happens on the
        /// 901st knocked-out update.
        /// </summary>
        private const int KO_TIME = 900;
        private ContentManager mContent;
        private Texture2D Bang;
        private int KOcounter;
        private Random r = new Random();
        private int counter;
        private int attackCounter;


        public Farmer(Texture2D texture, Planet parent, float rotation, ContentManager content) : base(texture, parent)
        {
            state = FarmerState.patrol;
            
            //Initialize Stats
            Scale = .01f;
            Health = Max_Health;
            PlanetPos = rotation;
            // The rotation pivot sits half a planet diameter below the texture's centre, so
            // rotating the sprite swings it around the planet's centre at surface height.
            RelOrigin = new Vector2(Graphic.Width / 2, Graphic.Height / 2 + this.Planet.Diameter() / 2);
            
            Z = 0f; //because outside calculates for depth
            Speed = .001f;
            mContent = content;
            Bang = content.Load<Texture2D>("textures/UI/boom");
            Fire_Counter = 0;
        }

        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            // counter runs from 1 to 47 and then wraps to 0, so the walk frame changes at 0, 12,
            // 24 and 36, giving the cycle frame 0, 1, 2, 1.
            counter++;
            if(counter >= 48){counter = 0;}
                if (counter % 12 == 0 && state != FarmerState.KO && state != FarmerState.attacking)
            {
                    animateFarmer(counter);
            }
            
            // PlanetPos is an angle relative to the planet, so adding the planet's current
            // rotation keeps the farmer fixed to the turning surface.
            Rotation = PlanetPos + Planet.Rotation;

            // Knocked-out farmers skip both collision and state checks, so they leave KO only
            // through the timer below.
            if (state != FarmerState.KO)
            {
                // Hits are applied before CheckState so damage taken in this update can trigger a
                // knockout straight away.
                CheckCollisions(SpriteList);
                CheckState(SpriteList);
            }
            


        switch (state)
            {

                case FarmerState.angry:
                    Fire_Counter++;
                    AngryMove(SpriteList);

                    // Fire_Counter is cleared only here and in FarmerAttack, so a count built up
                    // while angry carries over if the farmer drops back to patrol.
                    if (Fire_Counter == Rate_Of_Fire)
                    {
                        state = FarmerState.attacking;
                        Fire_Counter = 0;
                    }

                    break;
                case FarmerState.patrol:
                    WanderingFarmer();
                    break;

                case FarmerState.attacking:
                    // animateAttack acts when attackCounter is a multiple of 15. The shot is fired
                    // at 15, and the sequence returns to angry once the counter passes 45.
                    if (attackCounter % 15 == 0)
                    {
                        animateAttack(attackCounter, SpriteList);
                    }
                    if (attackCounter > 45)
                    {
                        attackCounter = 0;
                        state = FarmerState.angry;
                    }
                    attackCounter++;
                    break;


                case FarmerState.KO:

                    // On recovery Health is refilled and the 0.2 depth offset added at knockout is
                    // removed. CheckState then picks angry or patrol at once.
                    if (KOcounter++ >= KO_TIME)
                    {
                        Health = Max_Health;
                        Z -= 0.2f;
                        KOcounter = 0;
                        CheckState(SpriteList);
                    }

                    break;
            }
        }

        private void animateAttack(int aCounter, Dictionary<string, List<Sprite>> SpriteList)
        {
            // The attack lands on the middle frame, at attackCounter 15.
            if(aCounter == 0) { Graphic = globals.mFarmerAttFrames[0]; }
            if(aCounter == 15){ Graphic = globals.mFarmerAttFrames[1];  FarmerAttack(SpriteList); }
            if(aCounter == 30){ Graphic = globals.mFarmerAttFrames[2]; }
        }

        private void animateFarmer(int counter)
        {
                if (counter == 0) { Graphic = globals.mFarmerMvmtFrames[0]; }
                if (counter == 12 || counter == 36) { Graphic = globals.mFarmerMvmtFrames[1]; }
                if (counter == 24) { Graphic = globals.mFarmerMvmtFrames[2]; }

        }

        private void CheckState(Dictionary<string, List<Sprite>> SpriteList)
        {
            // While attacking, the state is left unchanged so the attack sequence runs to its end.
            // UFO proximity is tested before health, so a farmer with no health stays angry while
            // a UFO is near and reaches KO only once it has moved away.
            if (state != FarmerState.attacking)
            {

                //Angry Check
                if (isNearUFO(SpriteList))
                {
                    state = FarmerState.angry;
                }
                else if (Health <= 0)
                {
                    state = FarmerState.KO;
                  
                    // Frames must hold a "DEAD" entry, which LevelGenerator adds on Earth and
                    // Mars.
                    Graphic = Frames["DEAD"];
                    // A knocked-out farmer draws 0.2 further back until it recovers.
                    Z += 0.2f;
                    
                }
                else
                {
                    state = FarmerState.patrol;
                }
       
            }
        }
        /// <summary>
        /// Returns true as soon as any UFO's Pos lies within half the farmer's height plus half the
        /// UFO's width plus a 250-pixel margin. For example, a farmer 100 high and a UFO 200 wide
        /// trigger at 50 + 100 + 250 = 400 pixels.
        /// </summary>
        private bool isNearUFO(Dictionary<string, List<Sprite>> SpriteList)
        {
            foreach (UFO u in SpriteList["UFO"])
            {
                Vector2 OtherP = u.Pos;
                Vector2 MyP = GetWorldCoordinate();

                float mag = (OtherP - MyP).Length();
                //surface distance + distance from center of self => halfsize of self + halfsize of other
                float mustBeLessThan = Graphic.Height / 2f + u.Graphic.Width / 2f + 250;

                if (mustBeLessThan > mag)
                {

                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Each live projectile closer than half the farmer's height plus half its own width is
        /// marked dead, so it cannot hit again, and its Damage is taken from Health. Several hits
        /// in one update all count, and Health can go below zero.
        /// </summary>
        private void CheckCollisions(Dictionary<string, List<Sprite>> SpriteList)
        {
            //still vulnerable if laser shot

            if (state != FarmerState.KO)
            {
                
                foreach (Projectile p in SpriteList["Projectile"])
                {
                    
                    if (p != null && !p.dead)
                    {

                        //get vector
                        Vector2 OtherP = p.GetWorldCoordinate();

                        Vector2 MyP = GetWorldCoordinate();

                        float mag = (OtherP - MyP).Length();

                        //surface distance + distance from center of self => halfsize of self + halfsize of other
                        float mustBeLessThan = Graphic.Height / 2f + p.Graphic.Width / 2f;

                        if (mustBeLessThan > mag)
                        {
                            p.dead = true;
                            Health -= p.Damage;

                        }
                    }
                    
                }
            }
        }



        public override void Draw(SpriteBatch Batch)
        {

            Color c = (state == FarmerState.angry || state == FarmerState.attacking) ?
                Microsoft.Xna.Framework.Color.Red : Microsoft.Xna.Framework.Color.White;

            // drawCounter climbs only while it is at most 2, so ShouldDraw is switched on once, on
            // the call where the counter reaches 2, and drawing is held back until then.
            if (drawCounter <= 2){drawCounter++;}
            if (drawCounter == 2) { ShouldDraw = true; }


            if (ShouldDraw)
            {

   

                SpriteEffects Mirror = left ? SpriteEffects.FlipHorizontally : SpriteEffects.None;

                Batch.Draw(Graphic, Bounds(),
                    null, c, //turn red when angry
                    Rotation, RelOrigin, Mirror, Z);
            }
        }


        /// <summary>
        /// The sign of HClampToStartPos picks the heading: positive turns the farmer left, negative
        /// turns it right, and zero keeps the current heading. Each step is a random fraction in
        /// [0, 1) of DegreeToRadian(Speed), so the walk pace varies between updates.
        /// </summary>
        protected void WanderingFarmer()
        {
            //if outside of certain boundary
            if (HClampToStartPos(tolerance) > 0)
            {
                left = true;

            }
            else if (HClampToStartPos(tolerance) < 0)
            {
                left = false;
            }

            if (left)
            {
                PlanetPos -= (float)r.NextDouble() * DegreeToRadian(Speed);
            }
            else
            {
                PlanetPos += (float)r.NextDouble() * DegreeToRadian(Speed);
            }
        }

        private void AngryMove(Dictionary<string, List<Sprite>> SpriteList)
        {

            // Only the first UFO in the list is chased, so that list must not be empty while the
            // farmer is angry. Only the screen X difference is used, and when the gap is under 2
            // pixels the farmer faces left and stops.
            Vector2 OtherP = SpriteList["UFO"][0].Pos;
            Vector2 MyP = GetWorldCoordinate();

            var dist_vec = OtherP - MyP;

            float norm = dist_vec.X;

            if (norm > 0 && Math.Abs(norm) >= 2)
            {
                left = false;
            }
            else
            {
                left = true;
            }
            if (Math.Abs(norm) > 2)
            {
                if (left)
                {
                    // The chase step is a fixed 0.3 * DegreeToRadian(0.1 + Speed) with no random
                    // factor, unlike the patrol step.
                    PlanetPos -=  0.3f * DegreeToRadian((.1f + Speed));
                }
                else
                {
                    PlanetPos += 0.3f * DegreeToRadian((.1f + Speed));
                }
            }
            
        }



        protected void FarmerAttack(Dictionary<string, List<Sprite>> SpriteList)
        {


            // Like AngryMove, this acts only on the first UFO in the list. The farmer's effect on
            // it is to set Repair, and the attack sound is loaded and played on each shot.
            UFO other = (UFO)SpriteList["UFO"][0];
            
            other.Repair = true;
            Fire_Counter = 0;
           

            SoundEffect sfx = mContent.Load<SoundEffect>("audio/boom");
            sfx.Play();

        }



        #region Getters/Setters

        public void ToggleLeft()
        {
            left = !left;
        }

        /// <summary>
        /// Takes degrees and stores the DegreeToRadian result. GetTolerance returns this converted
        /// value, which is passed to HClampToStartPos and scaled by 1000 in LevelGenerator for the
        /// sideways pivot offset.
        /// </summary>
        public void setTolerance(float toSet)
        {
            tolerance = DegreeToRadian(toSet);
        }

        public float GetTolerance()
        {
            return tolerance;
        }


        #endregion
    }
}
