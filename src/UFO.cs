/*
 * Models the player's ship. Each Update reads the left stick and shoulder buttons, runs the
 * selected weapon, moves by a braked and capped velocity, adds a bobbing offset, burns fuel, and
 * periodically converts held ammo into fuel. Collected cows are kept in three denominations worth
 * 1, 100 and 10000 brown cows, which UpdateCowCash rolls upward and CanBuy spends. Repair triples
 * fuel burn, vibrates the pad and shakes the drawn ship until the counter clears it.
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
using System.Linq;
using System.Timers;

namespace Farmageddon
{
    class UFO : Sprite
    {
        const int STARTING_AMMO = 50;
        const float BRAKE_FACTOR = 0.02f;
        const int STARTING_FUEL = 400;
        public const int MAX_FUEL = 400;
        /// <summary>
        /// This is the base fuel burned per update. Update triples it during Repair and doubles it
        /// while moving sideways, so the burn is at most 0.15 per update, and 400 fuel lasts 16000
        /// updates at the base rate.
        /// </summary>
        const float FUEL_LOSS = 0.025f;


        public int counter = 0;
        // The number of updates between two methane refuels, which counter counts up to.
        public int restockTime = 600;
        public int floatcounter = 0;
        private float float_offset;
        Int32 ActiveWeaponIndex = 0;
        GamePadState LastPad;
        protected ContentManager mContent;


        public int MaxFuel
        {
            get
            {
                return MAX_FUEL;
            }
        }
        List<Beam> Weapons = new List<Beam>();

        public float fuel;
        public float FuelToAmmoRatio = .42f;
        private float Methane_Harvested;
        bool display_Gained_Fuel;
        int decay_timer = 0;
        public bool Repair;
        public int Ammo;

 

        public int MAX_CARGO = 10;
        public int PinkCows = 0;
        public int BrownCows = 0;
        public int GoldCows = 0;
        public int totalCash = 0;
        public int Cargo = 0; 
        System.Random r = new System.Random();


        public UFO(Microsoft.Xna.Framework.Graphics.Texture2D Texture, ContentManager contentManager)
            : base(Texture)
        {
            this.Ammo = STARTING_AMMO;
            this.fuel = STARTING_FUEL;
            this.Speed = 0.2f;
            mContent = contentManager;


            Weapons.Add(new TractorBeam(this, mContent.Load<Texture2D>("textures/Weapons/tractorbeam"), contentManager));
            Weapons.Add(new Bullzooka(this, mContent.Load<Texture2D>("textures/Weapons/reticule"), contentManager));
        }

        public int displayCounter;
        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            displayCounter++;
            if (Ammo > 0)
            {   
                counter++;
                // While ammo remains, counter cycles from 1 to 600. It holds 600 for one update,
                // which is when the refuel check fires, and it reaches a multiple of 200 three
                // times per cycle.
                if (counter > restockTime)
                {
                    counter = 1;
                }

            }
            else
            {
                // The out-of-ammo splash repeats at most once per 600 updates. displayCounter also
                // runs while ammo lasts, so the first splash can appear as soon as ammo reaches
                // zero.
                if (displayCounter >= 600)
                {
                    SpriteList["Splash"].Add(new SplashSprite(mContent.Load<Texture2D>("textures/UI/OutOfAmmo"), new Vector2(globals.resWidth / 2, globals.resHeight / 2), 120));

                    displayCounter = 0;
                }
                // With no ammo the counter is pinned at 1, so neither refuelling nor clearing
                // Repair happens.
                counter = 1;

            }
            UpdateCowCash();
            Vector2 Vel = Pad.ThumbSticks.Left;
            Vel.Y = -Vel.Y;

            // Comparing with LastPad, the previous update's state, switches weapons once per press
            // rather than on every frame a shoulder button is held. The index wraps at both ends.
            if (Pad.IsButtonDown(Buttons.RightShoulder) && !LastPad.IsButtonDown(Buttons.RightShoulder))
            {
                if ((++ActiveWeaponIndex) >= Weapons.Count)
                    ActiveWeaponIndex = 0;
            }
            else if (Pad.IsButtonDown(Buttons.LeftShoulder) && !LastPad.IsButtonDown(Buttons.LeftShoulder))
            {
                if ((--ActiveWeaponIndex) < 0)
                    ActiveWeaponIndex = Weapons.Count - 1;
            }

            if (Weapons[ActiveWeaponIndex] != null)
                Weapons[ActiveWeaponIndex].Update(Pad, SpriteList);

            if (Vel != Vector2.Zero)
            {
                // changing direction?  hit the brakes extra hard

                if (Math.Sign(Vel.X) != Math.Sign(vDirection.X))
                {
                    vDirection.X += Vel.X * 4 * Math.Abs(Vel.X);
                }

                // adjust velocity
                vDirection += Vel;
                Rotation += (Math.Sign(Vel.X) * 0.005f);
                if (Rotation > 0.2f) Rotation = 0.20f;
                else if (Rotation < -0.2f) Rotation = -0.2f;
            }
            else
            {
                // Without input, the velocity loses 2% per update and snaps to zero below length
                // 1. The tilt eases back by a fortieth of its remaining angle on each update.
                vDirection = vDirection * 0.98f;
                //if vdirection is close to zero, just call it zero
                if (vDirection.Length() < 1) vDirection = Vector2.Zero;
                Rotation += (0 - Rotation) / 40f;
            }

            // STARTING_AMMO doubles as the horizontal speed cap. At Speed 0.2 this limits sideways
            // movement to 10 pixels per update, while vertical speed has no cap here.
            int maxcap = STARTING_AMMO;
            vDirection.X = Math.Abs(vDirection.X) > maxcap ? Math.Sign(vDirection.X) * maxcap : vDirection.X;

            Pos += vDirection * Speed;

            // Summing sin(n/20) × 0.35 gives roughly 7 × (1 − cos(n/20)), so the offset swings
            // between about 0 and 14 pixels over about 126 updates. Bounds adds it to the drawn Y.
            float_offset = float_offset + ((float)Math.Sin(floatcounter++ / 20.0f) * .35f);
            if (Weapons[ActiveWeaponIndex] != null) Weapons[ActiveWeaponIndex].Pos.Y += float_offset;

            BoundToClamp(true);

            LastPad = Pad;
            Moved = Vel == Vector2.Zero;

            float Ratio = Math.Abs(vDirection.X);
            fuel -= (FUEL_LOSS) * ((Repair) ? 3 : 1) * ((Ratio == 0) ? 1 : 2);

            if (counter % restockTime == 0)
            {
                // Example: 50 ammo × 0.42 yields 21 fuel, capped at MAX_FUEL. Draw shows the gain
                // for 40 draws and then clears it.
                Methane_Harvested = (Ammo * FuelToAmmoRatio);
                
                if (Methane_Harvested > 0)
                {
                    fuel += Methane_Harvested;
                    if (fuel > MAX_FUEL) fuel = MAX_FUEL;
                    display_Gained_Fuel = true;
                    
                }
            }
            if (counter % 200 == 0)
            {
                Repair = false;
            }

            if (Repair)
            {
                GamePad.SetVibration(PlayerIndex.One, 0.5f, 0.5f);
            }
            else
                GamePad.SetVibration(PlayerIndex.One, 0f, 0f);

        }

        private void UpdateCowCash()
        {

                // Only counts strictly above 100 roll over, so 250 brown becomes 50 brown and 2
                // pink, but exactly 100 stays as is.
                while (BrownCows > 100)
                {
                    BrownCows -= 100;
                    PinkCows += 1;
                }
                while (PinkCows > 100)
                {
                    PinkCows -= 100;
                    GoldCows += 1;
                }

            
        }

        public override Rectangle Bounds()
        {
            float Width = Graphic.Width * Scale;
            float Height = Graphic.Height * Scale;
            return new Rectangle((int)Pos.X, (int)Pos.Y + (int)float_offset, (int)Width, (int)Height);
        }

        public override void Draw(SpriteBatch Batch)
        {
            if (Weapons[ActiveWeaponIndex] != null) Weapons[ActiveWeaponIndex].Draw(Batch);

            if (display_Gained_Fuel)
            {
                decay_timer++;
                if (decay_timer > 40)
                {
                    decay_timer = 0;
                    display_Gained_Fuel = false;
                    Methane_Harvested = 0;
                }
            }
            if (display_Gained_Fuel)
            {
                Batch.DrawString(mContent.Load<SpriteFont>("fonts/Arial"), "+" + Methane_Harvested.ToString("F2") + " Fuel", Pos + new Vector2(100, -100), Color.Red);
               
            }

            Rectangle ShakeRectangle = Bounds();
            ShakeRectangle.X = ShakeRectangle.X + r.Next(-10, 10);
            ShakeRectangle.Y = ShakeRectangle.Y + r.Next(-1, 10);

            // During Repair the ship is drawn at a random offset on each frame, -10 to 9 pixels
            // sideways and -1 to 9 pixels vertically.
            Batch.Draw(Graphic, ((Repair) ? ShakeRectangle : Bounds()), null, Color.White, Rotation, RelOrigin, SpriteEffects.None, 0);

        }
        public Beam ActiveBeam()
        {
            return Weapons[ActiveWeaponIndex];
        }
        public bool getDisplay_Gained_Fuel()
        {
            return display_Gained_Fuel;
        }
        public List<Beam> GetWeapons()
        {
            return Weapons;
        }
        public bool CanBuy(int Gold, int Pink, int Brown)
        {
            // Cost and holdings are compared in brown-cow units. Nothing changes when the price
            // exceeds the holdings.
            int cost = Brown + (Pink * 100) + (Gold * 10000);
            totalCash = BrownCows + (PinkCows * 100) + (GoldCows * 10000);
            if (cost <= totalCash)
            {
                GoldCows -= Gold;
                PinkCows -= Pink;
                BrownCows -= Brown;
                // A negative denomination is repaid by breaking a larger one into 100 of the
                // smaller. Example: buying 120 brown with 3 pink and 50 brown leaves brown at -70,
                // so one pink becomes 100 brown, ending at 2 pink and 30 brown.
                while (PinkCows < 0)
                {
                    if (GoldCows > 0)
                    {
                        GoldCows--;
                        PinkCows += 100;
                    }
                    else
                    {
                        BrownCows -= 100;
                        PinkCows += 1;
                    }
                }
                while (BrownCows < 0)
                {
                    if (PinkCows > 0)
                    {
                        PinkCows -= 1;
                        BrownCows += 100;
                    }
                    else
                    {
                        GoldCows--;
                        PinkCows += 100;
                    }
                }
                return true;
            }
            return false;
        }
        public void UpgradeCurrentWeapon()
        {
            if (Weapons[ActiveWeaponIndex] == null) return;
            if (Weapons[ActiveWeaponIndex].CanUpgrade())
            {
                Weapons[ActiveWeaponIndex].Upgrade();
            }
        }


    }



}
