/*
 * Runs one level. LoadContent builds the planet through LevelGenerator, along with the player UFO,
 * the camera and the HUD pieces, and the level starts paused behind a tutorial splash. Sprites
 * live in SpriteList, keyed by category, and HandleInput, not Update, advances them; it also spins
 * the planet from the UFO's horizontal offset, adjusts the camera zoom and the UFO's clamp, and
 * checks for pause, victory and defeat. Update only maintains the HUD: the radar, one blip per
 * farm and cow, and the refuel meter. Draw renders the world through the camera, then the HUD in
 * screen space.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Farmageddon
{
    class GameplayScreen : GameScreen
    {
        private ContentManager Content;
        private SpriteBatch spriteBatch;

        /// <summary>
        /// Categories are added in the constructor. Draw and HandleInput walk them in dictionary
        /// order, and every sprite's Update receives the whole dictionary.
        /// </summary>
        private Dictionary<String, List<Sprite>> SpriteList = new Dictionary<string, List<Sprite>>();

        //UI Sprites
        private Dictionary<String, List<Sprite>> UIList = new Dictionary<string, List<Sprite>>();

        private Planet Earth;
        private UFO Player;
        private Rectangle PlayerClamp;
        private Camera2D Camera;

        private int width = globals.resWidth;
        private int height = globals.resHeight;

        SpriteFont Font, GameFont;
        SoundEffectInstance sei;

        float pauseAlpha;

        int mLevelNumber;

        bool GoldCowSpawned = false;

        Texture2D T2DHUD, T2DAmmoBar, T2DRadar, T2DRadarBlip, T2DCowCoin, T2DGasGauge, T2DGasGaugeBar;

        List<RadarBlip> RadarBlips = new List<RadarBlip>();
        Radar Radar;

        FuelGuage FG;
        Refuel RF;

        public bool pause;
        GameSplash TutScreen;


        LevelGenerator mLevel;

        public GameplayScreen(int level = 1)
        {
            // A level of zero or below leaves mLevelNumber at 0, which is then the value
            // LevelGenerator receives.
            if (level > 0)
                this.mLevelNumber = level;

            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            SpriteList["Cow"] = new List<Sprite>();
            SpriteList["UFO"] = new List<Sprite>();
            SpriteList["Projectile"] = new List<Sprite>();
            SpriteList["Farm"] = new List<Sprite>();
            SpriteList["Freefloater"] = new List<Sprite>();
            SpriteList["Planet"] = new List<Sprite>();
            SpriteList["Farmer"] = new List<Sprite>();
            SpriteList["Splash"] = new List<Sprite>();
            SpriteList["Environment"] = new List<Sprite>();

            UIList["UI"] = new List<Sprite>();
        }

        public override void LoadContent()
        {
            spriteBatch = ScreenManager.SpriteBatch;
            Content = ScreenManager.Game.Content;

            GameFont = Content.Load<SpriteFont>("fonts/gamefont");
            Font = Content.Load<SpriteFont>("fonts/Arial");

            TutScreen = new GameSplash("UI/Tutorial", 60, this);
            this.ScreenManager.AddScreen(TutScreen);

            // Stays true until A or B is pressed in HandleInput, which also dismisses the tutorial
            // splash; while it is true, Update, Draw and the gameplay part of HandleInput skip
            // their work.
            pause = true;

            Camera = new Camera2D();
            Camera.Pos = new Vector2(width / 2, height / 2);
            Camera.Zoom = .5f;
            
            mLevel = new LevelGenerator(spriteBatch, SpriteList, Content, mLevelNumber);
            Earth = mLevel.mCurrent_Planet;

            sei = Content.Load<SoundEffect>("audio/SpaceCows").CreateInstance();
            sei.IsLooped = true;

            Player = new UFO(Content.Load<Texture2D>("textures/ufo"), Content);

            // The clamp spans two screen widths, starting half a width left of the screen, so its
            // centre is at width / 2. With width 1280 it runs from -640 to 1920 and is centred on
            // 640, where the UFO starts.
            PlayerClamp = new Rectangle(-(width / 2), 0, width * 2, height);
            Player.Clamp = PlayerClamp;
            Player.Pos = new Vector2(width / 2, 0);

            SpriteList["UFO"].Add(Player);

            //load all ui
            T2DHUD = Content.Load<Texture2D>("textures/UI/overlay");
            T2DRadar = Content.Load<Texture2D>("textures/UI/radar");
            T2DRadarBlip = Content.Load<Texture2D>("textures/UI/radar_blip");
            T2DCowCoin = Content.Load<Texture2D>("textures/UI/cowcoin_sm");
            T2DGasGauge = Content.Load<Texture2D>("textures/UI/gasgauge");
            T2DGasGaugeBar = Content.Load<Texture2D>("textures/UI/gasgauge_meter");

            Radar = new Radar(T2DRadar, Earth);
            Radar.Pos = new Vector2(width - Radar.Graphic.Width / 2, Radar.Graphic.Height / 2 + 10);
            Radar.Scale = .75f;

            FG = new FuelGuage(Player, Content.Load<Texture2D>("textures/UI/fuel_gauge"), Content.Load<Texture2D>("textures/UI/fuel_needle"), UIList);
            FG.Pos = new Vector2(FG.Graphic.Width / 2, FG.Graphic.Height /2 + 20);

            RF = new Refuel(T2DGasGauge, T2DGasGaugeBar);
            RF.Pos = new Vector2(FG.Graphic.Width, RF.Graphic.Height / 2 + 50);
        }

        /// <summary>
        /// Builds a match on reference equality with a blip's mirrored sprite, used to find whether
        /// a sprite already has a blip.
        /// </summary>
        private Predicate<RadarBlip> HasMirror(PlanetSprite Mirror)
        {
            return delegate(RadarBlip blip) { return blip.psMirror == Mirror; };
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);

            if (!pause)
            {
                if (coveredByOtherScreen)
                    pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
                else
                    pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);

                Radar.Update(new GamePadState(), null);

                // Blips are created lazily. Each pass searches the blip list once per farm and cow
                // and adds a blip only for sprites that have none, so each sprite gets at most
                // one. Farms show in red at alpha 200, and cows use their own colour at alpha 20.
                foreach (Farm farm in SpriteList["Farm"])
                {
                    if (RadarBlips.Find(HasMirror(farm)) == null)
                    {
                        RadarBlip blip = new RadarBlip(T2DRadarBlip, Radar, farm);
                        blip.DrawColor = new Color(255, 0, 0, 200);
                        RadarBlips.Add(blip);
                    }
                }
                foreach (Cow cow in SpriteList["Cow"])
                {
                    if (RadarBlips.Find(HasMirror(cow)) == null)
                    {
                        RadarBlip blip = new RadarBlip(T2DRadarBlip, Radar, cow);
                        blip.DrawColor = new Color(cow.CowColor.R, cow.CowColor.G, cow.CowColor.B, (byte)20);
                        RadarBlips.Add(blip);
                    }
                }

                foreach (RadarBlip blip in RadarBlips)
                {
                    blip.Update(new GamePadState(), null);
                }

                // getPercent truncates to a whole percent before this scaling, so the meter moves
                // in 1% steps.
                RF.mPercent = getPercent() / 100f;
                
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (!pause)
            {
                // World pass: sprites are sorted back to front by depth and drawn through the
                // camera transform, so their positions are in world space.
                spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, null, null, null, null, Camera.get_transformation(this.ScreenManager.GraphicsDevice));

                foreach (KeyValuePair<String, List<Sprite>> pair in SpriteList)
                {
                    foreach (Sprite sprite in pair.Value)
                        sprite.Draw(spriteBatch);
                }

                base.Draw(gameTime);

                spriteBatch.End();

                // HUD pass: there is no camera matrix, so coordinates are screen pixels. Immediate
                // mode draws in call order, which keeps the overlay beneath the gauges and
                // counters drawn after it.
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);

                spriteBatch.Draw(T2DHUD, new Rectangle(0, 0, width, height), Color.White);
                FG.Draw(spriteBatch);
                RF.Draw(spriteBatch);
                spriteBatch.DrawString(Font, "+" + Player.Ammo * Player.FuelToAmmoRatio, RF.Pos + new Vector2(-15, 80), Color.White);

                
                
                Radar.Draw(spriteBatch);
                foreach (RadarBlip blip in RadarBlips)
                    blip.Draw(spriteBatch);
                
                // Three coins run top to bottom for ammo, pink cows and brown cows, each with its
                // count drawn to the right.
                spriteBatch.Draw(T2DCowCoin, new Rectangle(10, height - 200, 50, 50), Color.White);
                spriteBatch.Draw(T2DCowCoin, new Rectangle(10, height - 150, 50, 50), Color.HotPink);
                spriteBatch.Draw(T2DCowCoin, new Rectangle(10, height - 100, 50, 50), Color.Brown);
                spriteBatch.DrawString(Font, Player.Ammo.ToString(), new Vector2(70, height - 185), Color.White);
                spriteBatch.DrawString(Font, Player.PinkCows.ToString(), new Vector2(70, height - 135), Color.HotPink);
                spriteBatch.DrawString(Font, Player.BrownCows.ToString(), new Vector2(70, height - 85), Color.Brown);
                spriteBatch.End();
            }
        }

        private int getPercent()
        {
            // The cast makes this a float division. For example, counter 37 with restockTime 150
            // gives 0.2467, which becomes 24.67 and is returned as 24.
            float d = (float)Player.counter / Player.restockTime;

            d *= 100;
            
            return (int)d;
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            GamePadState LastGamePadState = input.LastGamePadStates[playerIndex];

            if (!pause)
            {
                if (IsActive)
                {
                    // The looping music resumes or restarts whenever this screen is active and
                    // unpaused, which undoes the Stop calls made when the pause menu or an end
                    // screen opens.
                    if (sei.State == SoundState.Paused)
                        sei.Resume();
                    if (sei.State == SoundState.Stopped)
                        sei.Play();
                }

                #region pad_inputs

                GamePadDPad dpad = gamePadState.DPad;

                if (dpad.Up == ButtonState.Pressed)
                {
                    if (LastGamePadState.DPad.Up != ButtonState.Pressed)
                        Player.UpgradeCurrentWeapon();
                }
                #endregion pad_inputs


                Camera.Update();

                #region sprite logic
                // Sprite simulation runs here rather than in Update, so sprites advance only while
                // this screen is handling input and is unpaused.
                foreach (KeyValuePair<String, List<Sprite>> pair in SpriteList)
                {
                    foreach (Sprite sprite in pair.Value)
                        sprite.Update(gamePadState, SpriteList);
                }

                foreach (KeyValuePair<String, List<Sprite>> pair in UIList)
                {
                    foreach (Sprite sprite in pair.Value)
                        sprite.Update(gamePadState, SpriteList);
                }

                // dtop is how far the UFO sits left of the clamp centre, measured against the
                // clamp set on the previous pass. Beyond a 200-pixel dead zone the excess sets the
                // spin: with clamp width 2560 and dtop 840, (840 - 200) / 1280 * 0.005 = 0.0025
                // per pass. Inside the dead zone the spin decays by a tenth of itself each pass.
                int dtop = Player.Clamp.Center.X - (int)Player.Pos.X;
                if (Math.Abs(dtop) > 200)
                    Earth.SpinSpeed = (dtop - Math.Sign(dtop) * 200) / (Player.Clamp.Width / 2F) * 5E-3F;
                else
                    Earth.SpinSpeed += (0 - Earth.SpinSpeed) / 10;

                // With the stick released, the UFO drifts by its distance from the centre times
                // twice the spin. The spin has the same sign as dtop, so the drift points back
                // toward the centre.
                if (gamePadState.ThumbSticks.Left == Vector2.Zero)
                    Player.Pos.X += Math.Abs(Player.Clamp.Center.X - Player.Pos.X) * Earth.SpinSpeed * 2;




                float dyclamp = height / 4;

                Camera.Zoom = .5f;

                // Zoom rises from 0.5 to 0.8 as the UFO descends from a quarter of the screen's
                // height to the bottom. With height 720, Y 450 gives 0.5 + 270 / 540 * 0.3 = 0.65.
                if (Player.Pos.Y > dyclamp)
                    Camera.Zoom += (Player.Pos.Y - dyclamp) / (height - dyclamp) * 0.3F;
                
                
                // PlayerClamp.X is negative, so dclamp is too, and the clamp narrows as zoom
                // grows. At width 1280 and zoom 0.5, dclamp is -480, which gives a clamp starting
                // at -400 and 2080 wide, before the adjustments of one UFO width on the left and
                // three off the total width.
                float dclamp = PlayerClamp.X * Camera.Zoom * 1.5F;
                
                Player.Clamp = new Rectangle((int)(PlayerClamp.X - dclamp / 2) + Player.Graphic.Width, PlayerClamp.Y, (int)(PlayerClamp.Width + dclamp) - Player.Graphic.Width * 3, PlayerClamp.Height);
                #endregion sprite logic
                if (Player.Repair)
                {
                    FG.FlashRed();
                }




                // Counts as a disconnect only when the pad was connected before and is not now; it
                // then opens the pause menu just as a pause press does.
                bool gamePadDisconnected = !gamePadState.IsConnected &&
                                            input.GamePadWasConnected[playerIndex];

                if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
                {
                    sei.Stop();
                    ScreenManager.AddScreen(new PauseMenuScreen(Player), ControllingPlayer);
                }

                // Both end checks run on every unpaused pass. Each one stops vibration and music
                // and stacks a background and an end screen over the game.
                if(CheckVictory())
                {
                    GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
                    sei.Stop();
                    
                    this.ScreenManager.AddScreen(new BackgroundScreen("Victory"));
                    this.ScreenManager.AddScreen(new EndGameScreen("YOU WIN!", true));
                    
                }

                if (CheckDefeat())
                {
                    GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
                    sei.Stop();
                    
                    this.ScreenManager.AddScreen(new BackgroundScreen("Defeat"));
                    this.ScreenManager.AddScreen(new EndGameScreen("You ran out of fuel!", true));
                }
            }
            else
            {
                // Held buttons count here, not just new presses.
                if ((gamePadState.Buttons.A == ButtonState.Pressed || gamePadState.Buttons.B == ButtonState.Pressed))
                {
                    pause = false;
                    if(TutScreen != null)
                        TutScreen.ExitScreen();
                }

            }
        }

        /* checks to see if the conditions for victory are met. 
         * once all barns are destroyed a golden cow is spawned; the game is won when it has been caught.
         */
        private Boolean CheckVictory()
        {
            // Until the gold cow appears, victory cannot happen: any farm that is not destroyed
            // makes this return false. Once all farms are destroyed, the gold cow is spawned at
            // the last farm in the list, and this call still returns false. With no farms at all,
            // the loop is skipped and the freshly made Farm0 placeholder supplies the position.
            if (!GoldCowSpawned)
            {
                Farm f = new Farm(Content.Load<Texture2D>("textures/Farms/Farm0"), Earth, Content, 0);
                //first check to see if we've destroyed enough barns.
                foreach (Farm farm in SpriteList["Farm"])
                {
                    if (farm.state != Farm.farmState.destroyed)
                        return false;
                    else
                        f = farm;
                }

                
                // The cow copies the farm's origin and start position, then RandomizeOrigin
                // adjusts that origin; speed 0.04 and a 12-degree tolerance shape its wandering.
                GoldCow cow = new GoldCow(Content.Load<Texture2D>("textures/Cows/cow0"), Earth, Content);
                cow.SetFarm(f);
                cow.RelOrigin = f.RelOrigin;
                cow.Speed = 0.04F;
                cow.StartPos = f.StartPos;
                cow.setTolerance(12);
                cow.RandomizeOrigin();
                SpriteList["Cow"].Add(cow);
                
                GoldCowSpawned = true;
                SpriteList["Splash"].Add(new SplashSprite(Content.Load<Texture2D>("textures/UI/Golden_Cow_txt"), new Vector2(globals.resWidth / 2, globals.resHeight / 2), 120));
                return false;
            }
            else
            {
                // Once the gold cow has spawned, the game is won when no GoldCow remains in the
                // Cow list and no gold CowFloater that can still update remains in the Freefloater
                // list.
                Boolean goldCowAlive = false;
                foreach (Cow cow in SpriteList["Cow"])
                    if (cow is GoldCow)
                        goldCowAlive = true;
                if (!goldCowAlive)
                    foreach (FreeFloater ff in SpriteList["Freefloater"])
                        if (ff is CowFloater && ff.DrawColor == Color.Gold && ff.CanUpdate)
                            goldCowAlive = true;
                return !goldCowAlive;
            }
            
        }

        private Boolean CheckDefeat()
        {
            return Player.fuel <= 0;
        }
    }
}
