using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Farmageddon
{
    /// <summary>
    /// The game: a window of globals.resWidth by globals.resHeight, and a ScreenManager that
    /// starts on the main menu over the menu background, with the menu music playing.
    /// </summary>
    public class FarmageddonGame : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public FarmageddonGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = globals.resWidth;
            graphics.PreferredBackBufferHeight = globals.resHeight;
            graphics.IsFullScreen = globals.IsFullScreen;

            Content.RootDirectory = "Content";

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            screenManager.AddScreen(new BackgroundScreen(null), null);
            screenManager.AddScreen(new MainMenuScreen(), null);
        }

        protected override void LoadContent()
        {
            screenManager.SetSound(Content.Load<SoundEffect>("audio/Menu"));
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }
    }
}
