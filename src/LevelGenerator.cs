/*
 * Builds a level. It picks the planet and level-specific content, lays out farm spawn angles,
 * creates farms with a farmer and a herd of cows each, and scatters scenery. Created sprites go
 * into the shared dictionary under the "Planet", "Farm", "Farmer", "Cow" and "Environment" keys.
 * Animation frames go into the static arrays in globals that the sprites read later. The
 * constructor order matters: the Set methods size mSpawnPoints and set the farm and cow counts
 * before the spawn angles and GenerateFarms use them, and the planet must exist before any sprite
 * is attached to it.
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
    
    class LevelGenerator
    {
        
        // Fields
        private int NUM_OF_FARMS;
        /// <summary>
        /// Cow types come from one random draw: up to 0.1 gives pink, above 0.1 up to 0.3 gives
        /// brown, and the rest, including a draw of exactly 0, gives plain, about 10%, 20% and 70%.
        /// </summary>
        private const float BC_CHANCE = 0.3f;
        private const float PC_CHANCE = 0.1f;
        private int COWS_PER_FARM;
        private ContentManager mContent;
        private SpriteBatch mSpriteBatch;
        public Planet mCurrent_Planet;
        private List<Cow> mListOfCows = new List<Cow>();
        private Dictionary<string, List<Sprite>> mSpriteList;
        private Random r = new Random();
        private int width = globals.resWidth;
        private int height = globals.resHeight;
        private Cow mCow;
        private Farm mFarm;
        private Farmer mFarmer;

        /// <summary>
        /// One candidate farm angle in degrees, with a flag for whether a farm has already taken
        /// it.
        /// </summary>
        private struct SpawnPoint
        {
            public float rotationOrigin;
            public bool spawned;
        }

        private SpawnPoint[] mSpawnPoints; 

        private string mCowTex;

        // Constructor
        public LevelGenerator(SpriteBatch spritebatch, Dictionary<string, List<Sprite>> spriteList, ContentManager content, int Level)
        {
            mContent = content;
            mSpriteBatch = spritebatch;
            mSpriteList = spriteList;
            // Earth and Mars have their own setup methods, while the moon level only builds the
            // planet.
            switch (Level)
            {
                case 1:

                    {
                        SetPlanet("earth");
                        SetEarth(); // Sets Earth specific variables and content
                        break;
                    }
                case 2:
                    {
                        SetPlanet("moon");
                        break;
                    }
                case 3:
                    {
                        SetPlanet("mars");
                        SetMars(); // Sets Mars specific variables and content
                        break;
                    }
            }

            globals.mFarmFlameFrames = new Texture2D[16];
            for (int i = 0; i < globals.mFarmFlameFrames.Length; i++)
            {
                globals.mFarmFlameFrames[i] = mContent.Load<Texture2D>("textures/Farms/FarmFlame" + i);
            }


            for (int i = 0; i < mSpawnPoints.Length; i++)
            {
                // Angles are spaced with integer division. Earth's 14 points are 360 / 14 = 25
                // degrees apart, from 0 to 325, leaving a 35-degree gap back to 0. Mars's 24
                // points are 15 degrees apart.
                mSpawnPoints[i].rotationOrigin = i * (360 / mSpawnPoints.Length);
                mSpawnPoints[i].spawned = false;
            }

            GenerateFarms(NUM_OF_FARMS);

            //GENERATES ENVIRONMENT OBJECTS

            string[] envTexNames = { "grass_1", "grass_2", "grass_3", "rock_1", "rock_2", "rock_3" };

            // Adds 1000 scenery pieces, each with a random one of six textures and a random
            // whole-degree angle.
            for (int i = 0; i < 1000; i++)
            {
                var envTexture = mContent.Load<Texture2D>("textures/Environment/env_" + envTexNames[r.Next(envTexNames.Length)]);
                PlanetSprite env = new PlanetSprite(envTexture, mCurrent_Planet);

                env.SetRotation(r.Next(360)); 
                // r.Next(-15, 600) yields -15 to 599, so each piece's pivot is offset from half
                // the diameter by a different amount, spreading scenery across depths.
                env.RelOrigin = new Vector2( env.Graphic.Width/2, mCurrent_Planet.Diameter()/2 - r.Next(-15, 600));
                env.Z = 1f;
                mSpriteList["Environment"].Add(env);
                
            }
        }
        #region Initialize Functions
        private void SetEarth()
        {
            globals.cur_level = 1;
            NUM_OF_FARMS = 7;
            COWS_PER_FARM = 10;
            // There are twice as many spawn slots as farms, so at most half are taken and
            // PickRandomSpawnPoint finds a free one in a few draws.
            mSpawnPoints = new SpawnPoint[NUM_OF_FARMS*2];
            globals.mFarmerMvmtFrames = new Texture2D[3];
            for (int i = 0; i < globals.mFarmerMvmtFrames.Length; i++)
            {
                globals.mFarmerMvmtFrames[i] = mContent.Load<Texture2D>("textures/Farmer/farmer" + i);
            }
            globals.mFarmerAttFrames = new Texture2D[3];
            for (int i = 0; i < globals.mFarmerAttFrames.Length; i++)
            {
                globals.mFarmerAttFrames[i] = mContent.Load<Texture2D>("textures/Farmer/farmerAtt" + i);
            }
            // Path prefix to which CowGenerator appends a frame index. The cow frames loaded below
            // use the same prefix with indices 0 to 3.
            mCowTex = "Cows/cow";
            // INITIALIZE COW VARIABLES HERE
            globals.mCowFrames = new Texture2D[4];
            for (int i = 0; i < globals.mCowFrames.Length; i++)
            {
                globals.mCowFrames[i] = mContent.Load<Texture2D>("textures/" + mCowTex + i);
            }

        }
        private void SetMoon()
        {
            
        }
        private void SetMars()
        {
            globals.cur_level = 3;
            NUM_OF_FARMS = 12;
            COWS_PER_FARM = 10;
            mSpawnPoints = new SpawnPoint[NUM_OF_FARMS*2];
            globals.mFarmerMvmtFrames = new Texture2D[3];
            for (int i = 0; i < globals.mFarmerMvmtFrames.Length; i++)
            {
                globals.mFarmerMvmtFrames[i] = mContent.Load<Texture2D>("textures/MarsTextures/Farmer/mfarmer" + i);
            }
            globals.mFarmerAttFrames = new Texture2D[3];
            for (int i = 0; i < globals.mFarmerAttFrames.Length; i++)
            {
                globals.mFarmerAttFrames[i] = mContent.Load<Texture2D>("textures/MarsTextures/Farmer/mfarmerAtt" + i);
            }

            mCowTex = "MarsTextures/Cow/mcow";
            // INITIALIZE COW VARIABLES HERE
            globals.mCowFrames = new Texture2D[4];
            for (int i = 0; i < globals.mCowFrames.Length; i++)
            {
                globals.mCowFrames[i] = mContent.Load<Texture2D>("textures/" + mCowTex + i);
            } 
        }
        #endregion

        /// <summary>
        /// Loads four quadrant textures named name + "quad1" to "quad4" and scales the planet and
        /// each quad by 2. It then places the planet at the screen's horizontal middle, half a
        /// diameter below its vertical middle.
        /// </summary>
        private void SetPlanet(string name)
        {
            var pTextures = new List<Texture2D>();
            for (int i = 1; i <= 4; i++)
            {
                pTextures.Add(mContent.Load<Texture2D>("textures/Planets/" + name + "quad" + i));
            }

            mCurrent_Planet = new Planet(pTextures.ToArray());
            mCurrent_Planet.Scale = 2f;
            foreach(PlanetQuad q in mCurrent_Planet.Quads)
            {
                q.Scale = mCurrent_Planet.Scale;
            }
            mCurrent_Planet.SetPosition(new Vector2(width / 2, height / 2 + mCurrent_Planet.Diameter()/2));

            mSpriteList["Planet"].Add(mCurrent_Planet);
        }

        /// <summary>
        /// Counts free slots first. If any remain, it draws random indices until one is free, so
        /// the loop always ends, then marks that slot taken and returns its angle. When every slot
        /// is used it returns 0, so later farms all share angle 0.
        /// </summary>
        private float PickRandomSpawnPoint()
        {
            int storeValues = 0;
            for (int i = 0; i < mSpawnPoints.Length; i++)
            {
                if (!mSpawnPoints[i].spawned)
                {
                    storeValues++;
                }
            }

            if (storeValues > 0)
            {
                do
                {
                    storeValues = r.Next(0, mSpawnPoints.Length);

                }while(mSpawnPoints[storeValues].spawned == true);
                mSpawnPoints[storeValues].spawned = true;
                return mSpawnPoints[storeValues].rotationOrigin;
            }
            return 0;
        }
        private void GenerateFarms(int numOfFarms)
        {
            
            for (int i = 0; i < numOfFarms; i++)
            {
                // Each farm takes a distinct spawn angle while slots remain. Its StartPos becomes
                // the centre that its farmer and cows wander around.
                mFarm = new Farm(mContent.Load<Texture2D>("textures/Farms/Farm0"), mCurrent_Planet, mContent, PickRandomSpawnPoint());
                globals.AddToFarmTotal();
                mSpriteList["Farm"].Add(mFarm);
                mFarm.Z = .999f;
                mFarm.StartPos = mFarm.PlanetPos;

                // The farmer starts at its farm's angle. IDLE and DEAD frames are added per level,
                // and DEAD is what CheckState shows on knockout.
                mFarmer = new Farmer(mContent.Load<Texture2D>("textures/Farmer/farmer0"), mCurrent_Planet, mFarm.PlanetPos, mContent);

                if (globals.cur_level == 1)
                {
                    mFarmer.AddFrames(new KeyValuePair<string, Texture2D>[]{ 
                    new KeyValuePair<string, Texture2D>("IDLE", mContent.Load<Texture2D>("textures/Farmer/farmer0")),
                    new KeyValuePair<string, Texture2D>("DEAD", mContent.Load<Texture2D>("textures/Farmer/farmer_KO")),
                });
                }
                if (globals.cur_level == 3)
                {
                    mFarmer.AddFrames(new KeyValuePair<string, Texture2D>[]{ 
                    new KeyValuePair<string, Texture2D>("IDLE", mContent.Load<Texture2D>("textures/MarsTextures/Farmer/mfarmer0")),
                    new KeyValuePair<string, Texture2D>("DEAD", mContent.Load<Texture2D>("textures/MarsTextures/Farmer/mfarmer_KO")),
                });
                }
                
                mSpriteList["Farmer"].Add(mFarmer);
                mFarmer.Speed =  .025f;
                mFarmer.StartPos = mFarm.StartPos;
                // r.Next(2, 12) gives a tolerance of 2 to 11 degrees. It must be set before
                // RandomizeOrigin, which scales the sideways pivot offset by it.
                mFarmer.setTolerance(r.Next(2, 12));
                RandomizeOrigin(mFarm, mFarmer);

                

                CowGenerator(mFarm);
            }
        }
        public void CowGenerator(Farm f)
        {
            double rand;
            for (int i = 0; i < COWS_PER_FARM; i++)
            {
                rand = r.NextDouble();
                if (0.0 < rand && rand <= PC_CHANCE)
                {
                    mCow = new PinkCow(mContent.Load<Texture2D>("textures/" + mCowTex + 0), mCurrent_Planet, mContent);
                }
                else if (PC_CHANCE < rand && rand <= BC_CHANCE)
                {
                    mCow = new BrownCow(mContent.Load<Texture2D>("textures/" + mCowTex + 0), mCurrent_Planet, mContent);
                }
                else
                {
                    mCow = new Cow(mContent.Load<Texture2D>("textures/" + mCowTex + 0), mCurrent_Planet, mContent);
                }
                mCow.SetFarm(f);
                f.AddToCowTotal();
                mSpriteList["Cow"].Add(mCow);
                // Uses the mFarm field rather than f. When called from GenerateFarms, both refer
                // to the farm just made.
                mCow.RelOrigin = mFarm.RelOrigin - new Vector2(0, 100);
                // r.Next(1, 40) / 1000f gives speeds from 0.001 to 0.039.
                mCow.Speed = r.Next(1, 40) / 1000f;
                mCow.StartPos = mFarm.StartPos;
                mCow.setTolerance(r.Next(2, 12));
                RandomizeOrigin(f, mCow);
            }
        }
        public void RandomizeOrigin(Farm farm, Farmer farmer)
        {
            // Lifts the pivot by a random 150 to 299 pixels and derives depth from the new pivot.
            // A starting Y of 1000 gives depth 700, and a lift of 200 leaves 800, so Z = 1 - 700 /
            // 800 = 0.125. Bigger lifts give smaller Z.
            var curY = farmer.RelOrigin.Y;
            var depth = curY - 300;
            farmer.RelOrigin -= new Vector2(0, r.Next(150, 300));
            farmer.Z = 1 - (depth / farmer.RelOrigin.Y);

            // A coin flip sets the starting heading.
            if (r.Next(0, 2) >= 1)
            {
                farmer.ToggleLeft();
            }

            // The sideways pivot offset is at most GetTolerance() * 1000 pixels either way. A
            // value that truncates to 0 makes r.Next(0, 0) return 0, giving no offset.
            int mag = (int)(farmer.GetTolerance() * 1000);
            farmer.RelOrigin += new Vector2(r.Next(-mag, mag), 0);
        }

        public void RandomizeOrigin(Farm farm, Cow cow)
        {
            // Uses the same scheme as the farmer version with a 500 base and a 240 to 499 lift. A
            // starting Y of 1000 and a lift of 300 give Z = 1 - 500 / 700 ≈ 0.29.
            var curY = cow.RelOrigin.Y;
            var depth = curY - 500;
            cow.RelOrigin -= new Vector2(0, r.Next(240, 500));
            cow.Z = 1 - (depth / cow.RelOrigin.Y);
            if (r.Next(0, 2) >= 1)
            {
                cow.ToggleLeft();
            }
            int mag = (int)(cow.GetTolerance() * 1000);
            cow.RelOrigin += new Vector2(r.Next(-mag, mag), 0);
        }

        
        
    }

}
