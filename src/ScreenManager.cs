using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace Farmageddon
{
    /// <summary>
    /// The screen manager is a component which manages one or more GameScreen
    /// instances. It maintains a stack of screens, calls their Update and Draw
    /// methods at the appropriate times, and automatically routes input to the
    /// topmost active screen.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        /// <summary>
        /// Ordered bottom to top: Update walks the list from the top, Draw from the bottom.
        /// </summary>
        List<GameScreen> Screens = new List<GameScreen>();
        /// <summary>
        /// Kept as a field so RemoveScreen can also drop a screen from the pass in progress,
        /// preventing it from being updated after removal.
        /// </summary>
        List<GameScreen> ScreensToUpdate = new List<GameScreen>();

        InputState input = new InputState();
        
        /// <summary>
        /// Screens share this batch, so each must pair its own Begin and End.
        /// </summary>
        SpriteBatch spriteBatch;
        SpriteFont font;
        SpriteFont smallFont;
        Texture2D blankTexture;


        bool isInitialized;

        bool traceEnabled;
        SoundEffectInstance sei;
        /// <summary>
        /// A default SpriteBatch shared by all the screens. This saves
        /// each screen having to bother creating their own local instance.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        /// <summary>
        /// A default font shared by all the screens. This saves
        /// each screen having to bother loading their own local copy.
        /// </summary>
        public SpriteFont Font
        {
            get { return font; }
        }
        public SpriteFont SmallFont
        {
            get { return smallFont; }
        }
        /// <summary>
        /// If true, the manager collects a list of all the screens
        /// each time it is updated.
        /// </summary>
        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        }


        /// <summary>
        /// Constructs a new screen manager component.
        /// </summary>
        public ScreenManager(Game game)
            : base(game)
        {
            // we must set EnabledGestures before we can query for them, but
            // we don't assume the game wants to read them.
            TouchPanel.EnabledGestures = GestureType.None;
        }


        /// <summary>
        /// Initializes the screen manager component.
        /// </summary>
        public override void Initialize()
        {
            // XNA's base Initialize calls LoadContent, which loads screens added so far.
            // isInitialized turns true only afterwards, so those screens are not loaded twice.
            base.Initialize();

            isInitialized = true;
        }


        /// <summary>
        /// Load your graphics content.
        /// </summary>
        protected override void LoadContent()
        {
            // Load content belonging to the screen manager.
            ContentManager content = Game.Content;

            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = content.Load<SpriteFont>("fonts/menufont");
            smallFont = content.Load<SpriteFont>("fonts/messagebox");
            blankTexture = content.Load<Texture2D>("textures/UI/blank");

            // Tell each of the screens to load their content.
            foreach (GameScreen screen in Screens)
            {
                screen.LoadContent();
            }
        }


        /// <summary>
        /// Unload your graphics content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Tell each of the screens to unload their content.
            foreach (GameScreen screen in Screens)
            {
                screen.UnloadContent();
            }
        }


        /// <summary>
        /// Allows each screen to run logic.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Read the keyboard and gamepad.
            input.Update();

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            ScreensToUpdate.Clear();

            foreach (GameScreen screen in Screens)
                ScreensToUpdate.Add(screen);

            // While the game window is inactive, no screen receives input this frame.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (ScreensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = ScreensToUpdate[ScreensToUpdate.Count - 1];

                ScreensToUpdate.RemoveAt(ScreensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);

                        // This blocks input for every lower screen this frame, though those
                        // screens are still updated.
                        otherScreenHasFocus = true;
                    }
                   
                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

            // Collect debug trace?
            if (traceEnabled)
                TraceScreens();
        }


        /// <summary>
        /// Collects the names of all the screens, for debugging.
        /// </summary>
        void TraceScreens()
        {
            List<string> screenNames = new List<string>();

            foreach (GameScreen screen in Screens)
                screenNames.Add(screen.GetType().Name);

        }


        /// <summary>
        /// Tells each screen to draw itself.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Later screens paint over earlier ones, and Hidden screens are skipped entirely.
            foreach (GameScreen screen in Screens)
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }
        }


        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        public void AddScreen(GameScreen Screen, PlayerIndex? controllingPlayer = null)
        {
            Screen.ControllingPlayer = controllingPlayer;
            Screen.ScreenManager = this;
            Screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                // Loading here only after initialization keeps each screen loaded once, whether it
                // is added before or after startup.
                Screen.LoadContent();
            }

            // The touch panel follows the gestures of the most recently added screen.
            Screens.Add(Screen);

            // update the TouchPanel to respond to gestures this screen is interested in
            TouchPanel.EnabledGestures = Screen.EnabledGestures;

        }


        /// <summary>
        /// Removes a screen from the screen manager. You should normally
        /// use GameScreen.ExitScreen instead of calling this directly, so
        /// the screen can gradually transition off rather than just being
        /// instantly removed.
        /// </summary>
        public void RemoveScreen(GameScreen Screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                // Content is unloaded before the screen leaves both lists.
                Screen.UnloadContent();
            }

            Screens.Remove(Screen);
            ScreensToUpdate.Remove(Screen);

            if (Screens.Count > 0)
            {
                // If screens remain, gestures revert to the new top screen. With none left, the
                // last setting stays.
                TouchPanel.EnabledGestures = Screens[Screens.Count - 1].EnabledGestures;
            }
        }

        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return Screens.ToArray();
        }


        /// <summary>
        /// Helper draws a translucent black fullscreen sprite, used for fading
        /// screens in and out, and for darkening the background behind popups.
        /// </summary>
        public void FadeBackBufferToBlack(float alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;

            // Opens and closes its own batch, so it must not be called between another Begin and
            // End on the shared SpriteBatch.
            spriteBatch.Begin();

            // Multiplying scales all channels, so 0 leaves the frame untouched and 1 blacks it
            // out.
            spriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             Color.Black * alpha);

            spriteBatch.End();

            
        }

        public void SetSound(SoundEffect SE)
        {
            // Each call starts a new looping instance and keeps only the newest for StopSound.
            sei = SE.CreateInstance();
            sei.IsLooped = true;
            sei.Play();
        }
        public void StopSound()
        {
            // Does nothing before the first SetSound.
            if (sei != null) sei.Stop();
        }
    }
}
