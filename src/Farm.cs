/*
 * Keeps one farm on a planet. Each Update spawns a randomly typed cow at a fixed random interval
 * while the farm's cow count is under ten, tests projectiles against a box near the farm, and
 * turns Health into a damage state that selects the texture and flame animation. The farm is drawn
 * rotated about an origin below it, so it turns with the planet. When a hit destroys it, it plays
 * a sound, UpdateImage swaps in a ruined texture and lowers the global farm count, and the next
 * Update adds one splash sprite.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;


namespace Farmageddon
{
    class Farm : PlanetSprite, IDestructible
    {
        System.Random r = new System.Random();

        private const int MAX_NUMBER_OF_COWS = 10;
        
        /// <summary>
        /// These are cumulative thresholds on one random draw: values up to PC_CHANCE give a pink
        /// cow and values up to BC_CHANCE give a brown one, so about 10% of cows are pink, 30%
        /// brown and 60% plain.
        /// </summary>
        private const float BC_CHANCE = 0.4f;
        private const float PC_CHANCE = 0.1f;
      
        private int Max_Health = 30;

        public enum farmState
        {
            standard,
            damaged1,
            damaged2,
            damaged3,
            destroyed
        };
        public farmState state;
        private int Health;

        private ContentManager mContent;
        private float TicksSinceCowSpawn;
        private float Ticks_Between_Spawns;
   
        public int NumberOfCows;
        private int counter;//blank out flame effect every 37 frames
        Flames mFlames;

        bool DisplayedDestroyed;

        public override string ToString()
        {
            return NumberOfCows.ToString();
        }
        public Farm(Texture2D Texture, Planet Parent, ContentManager content, float rotationOrigin)
            : base(Texture, Parent)
        {
            state = farmState.standard;
            Health = Max_Health;

            // This interval is fixed per farm at 120 to 479 updates. The spawn check uses
            // equality, so the tick count must land on this whole number exactly.
            Ticks_Between_Spawns = r.Next(120, 480);
            Scale = 0.5f;
            mContent = content;
         
            PlanetPos = DegreeToRadian(rotationOrigin);
            // The origin lies below the sprite by half the planet's diameter minus 100, so
            // rotating about it places the farm at the planet's rim. UpdateImage recomputes it
            // whenever the texture changes.
            RelOrigin = new Vector2(Graphic.Width / 2, Graphic.Height + Planet.Diameter() / 2 - 100);

            mFlames = new Flames(this, Texture, Parent, content, rotationOrigin);
        }


        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            counter++;
            
            //******************* SPAWN COW ********************//
            if (state != farmState.destroyed && NumberOfCows < MAX_NUMBER_OF_COWS)
            {
                TicksSinceCowSpawn++;
                
                if (TicksSinceCowSpawn == Ticks_Between_Spawns)
                {                    
                    AddCow(SpriteList);
                                      
                    TicksSinceCowSpawn = 0;
                }
            }

            //*********************  Update the image *********************//
            if (state != farmState.destroyed)
            {
                ProcessState();
                CheckForCollision(SpriteList);
            }
            else
            {
                // DisplayedDestroyed makes the destroyed splash appear only once, on the first
                // update after the state becomes destroyed. The Action lasts 30 updates and sits
                // half the texture height below the farm's world position.
                if (DisplayedDestroyed == false)
                {
                    string[] msg = { "bam", "moo", "pow" };
                    Action A = new Action(mContent.Load<Texture2D>("textures/UI/action_" + msg[r.Next(msg.Length)]), 30);
                    A.Pos = GetWorldCoordinate() + new Vector2(0, Graphic.Height/2);
                    
                    SpriteList["Splash"].Add(A);
                    DisplayedDestroyed = true;
                }
            }
            switch (state)
            {
                case farmState.damaged1:
                    mFlames.animateFlame(0, counter);
                    break;
                case farmState.damaged2: 
                    mFlames.animateFlame(1, counter);
                    break;
                case farmState.damaged3: 
                    mFlames.animateFlame(2, counter);
                    break;

            }
            // Resetting to -1 makes the next increment give 0, so the value passed to animateFlame
            // cycles through 0 to 37.
            if (counter >= 37) counter = -1;
            Rotation = PlanetPos + Planet.Rotation;

            mFlames.Update(Pad, SpriteList);
        }
        private void CheckForCollision(Dictionary<string, List<Sprite>> SpriteList)
        {
            if (state != farmState.destroyed)
            {
                foreach (Projectile G in SpriteList["Projectile"])
                {
                    if (G != null && G.dead == false && state != farmState.destroyed)
                    {

                        Vector2 S2 = G.GetWorldCoordinate();
                        Vector2 S1 = GetWorldCoordinate();

                        float X_Distance = System.Math.Abs(S2.X - S1.X);
                        // The test box is centred 100 pixels below the farm's world coordinate. A
                        // hit needs both distances to be under half the texture's width and
                        // height.
                        float Y_Distance = System.Math.Abs(S2.Y - (S1.Y + 100f));

                        if (X_Distance < Graphic.Width / 2 && Y_Distance < Graphic.Height / 2)
                        {
                            // The projectile is marked dead so the dead check above skips it from
                            // then on. UpdateImage then recomputes the state, and once that state
                            // is destroyed the loop ignores the remaining projectiles.
                            G.dead = true;
                            Health -= G.Damage;
                            UpdateImage();
                        }  
                    }
                }                                                    
            }               
        }
       
        private void ProcessState()
        {
            // With Max_Health at 30, X is 10. Health of 30 is standard, 22 to 29 is damaged1, 12
            // to 21 is damaged2, 1 to 11 is damaged3, and 0 or less is destroyed. Any Health above
            // 30 also falls to damaged1.
            int X = Max_Health / 3;

            if (this.Health == Max_Health)
            {
                state = farmState.standard;
            }
            else if (Health <= 0)
            {
                state = farmState.destroyed;
                // Both callers run only while the farm is not yet destroyed, so this sound plays
                // once, on the transition. r.Next(1, Length) picks the clip at index 1, 2 or 3.
                System.Random r = new System.Random();
                string[] audioclip = { "audio/udder_chaos", "audio/crispy", "audio/xtra_crispy", "audio/bovine" };
                SoundEffect ping = mContent.Load<SoundEffect>(audioclip[r.Next(1, audioclip.Length)]);
                ping.Play();

            }
            else if ( Health >= 1 && Health <= 1 + X )
            {
                state = farmState.damaged3;
            }
            else if (Health > 1 + X && Health <= 1 + (2 * X))
            {
                state = farmState.damaged2;
            }
            else
                state = farmState.damaged1;
        }

        private void UpdateImage()
        {
            // The state is recomputed first so the texture matches the new Health. Damaged1 keeps
            // the undamaged texture, and only its flames show damage.
            ProcessState();
            switch (state)
            {
                case farmState.standard:
                    Graphic = mContent.Load<Texture2D>("textures/Farms/Farm0");

                    break;
                case farmState.damaged1:
                    Graphic = mContent.Load<Texture2D>("textures/Farms/Farm0");

                    break;
                case farmState.damaged2:
                    Graphic = mContent.Load<Texture2D>("textures/Farms/Farm1");

                    break;
                case farmState.damaged3:
                    Graphic = mContent.Load<Texture2D>("textures/Farms/Farm2");

                    break;
                case farmState.destroyed:
              
                    Graphic = mContent.Load<Texture2D>("textures/Farms/Farm4");
                    // This runs only on the hit that destroys the farm, because later collisions
                    // are skipped once the state is destroyed.
                    globals.SubFromFarmTotal();
                    break;
                default:
                    break;
            }

            if (state != farmState.destroyed)
            {
                RelOrigin = new Vector2(Graphic.Width / 2, Graphic.Height + Planet.Diameter() / 2 - 100);

            }
            else
            {
                RelOrigin = new Vector2(Graphic.Width / 2, Graphic.Height + Planet.Diameter() / 2 - 180);
            }
        }


        public override void Draw(SpriteBatch Batch)
        {
            // drawCounter stops growing once it passes 2. ShouldDraw is switched on when
            // drawCounter equals 2.
            if (drawCounter <= 2) drawCounter++;
            if (drawCounter == 2) ShouldDraw = true;

            if (ShouldDraw)
            {

                Batch.Draw(Graphic, Bounds(), null, Color.White, Rotation, RelOrigin, SpriteEffects.None, Z);
                if (state == farmState.damaged1 || state == farmState.damaged2 || state == farmState.damaged3) mFlames.Draw(Batch);
               
            }

        }
        private void UpdateStateOnHit()
        {
            // This applies a fixed 5 damage with its own thresholds. Unless it sets destroyed, the
            // next Update's ProcessState replaces the state using thresholds based on Max_Health.
            Health -= 5;
           
            if (Health <= 0) state = farmState.destroyed;
            else if (Health > 0 && Health <= 8) state = farmState.damaged3;
            else if (Health > 8 && Health <= 14) state = farmState.damaged2;
            else if (Health > 14 && Health <= 19) state = farmState.damaged1;
            else state = farmState.standard;

        }

        public void SetHealth(int alteredBy)
        {
            // Subtracts alteredBy from Health without touching state. ProcessState in the next
            // Update maps the new value to a state.
            Health -= alteredBy;
            
        }
        public int GetHealth()
        {
            return Health;
        }

        public void OnHit()
        {
            UpdateStateOnHit();
        }
        public void AddCow(Dictionary<string, List<Sprite>> mSpriteList)
        {    
            double ChanceForPink = r.NextDouble();
            Cow newcow;

            if (0 < ChanceForPink && ChanceForPink <= PC_CHANCE)
                newcow = new PinkCow(mContent.Load<Texture2D>("textures/Cows/cow0"), Planet, mContent);
            else if (PC_CHANCE < ChanceForPink && ChanceForPink <= BC_CHANCE)
                newcow = new BrownCow(mContent.Load<Texture2D>("textures/Cows/cow0"), Planet, mContent);
            else
                newcow = new Cow(mContent.Load<Texture2D>("textures/Cows/cow0"), Planet, mContent);

            newcow.SetFarm(this);
            mSpriteList["Cow"].Add(newcow);

            newcow.RelOrigin = RelOrigin;
            newcow.Speed = r.Next(1, 40) / 1000.0f;
            newcow.StartPos = StartPos;

            newcow.setTolerance(r.Next(2, 12));

            RandomizeOrigin(newcow);

            AddToCowTotal();
        }
        public void RandomizeOrigin(Cow cow)
        {
            //new origin y = oldorigin - (fraction of max)
            float OldY = cow.RelOrigin.Y;
            float Difference = OldY - 500;
            // Example: with an old origin Y of 1000, Difference is 500. Subtracting 300 leaves
            // 700, and Z becomes 1 - 500/700, about 0.29, so a larger subtraction gives a smaller
            // Z.
            cow.RelOrigin -= new Vector2(0, r.Next(220, 500));
    
                     
            cow.Z = 1f - (Difference / cow.RelOrigin.Y);
            if (r.Next(0, 2) >= 1) cow.ToggleLeft();

            int LatRatio = (int)(cow.GetTolerance() * 1000);

            cow.RelOrigin += new Vector2(r.Next(-LatRatio, LatRatio),0);
            

        }
        public void AddToCowTotal()
        {
            NumberOfCows++;
        }
        public void RemoveFromCowTotal()
        {
            NumberOfCows--;
        }

    }
}
