using Microsoft.Xna.Framework;

namespace Farmageddon
{
    /// <summary>
    /// Moves from one part of the game to another: every screen is taken off, then the given
    /// screens are added for the controlling player.
    /// </summary>
    static class LoadingScreen
    {
        public static void Load(ScreenManager screenManager, bool loadingIsSlow,
                                PlayerIndex? controllingPlayer, params GameScreen[] screensToLoad)
        {
            foreach (GameScreen screen in screenManager.GetScreens())
                screenManager.RemoveScreen(screen);

            foreach (GameScreen screen in screensToLoad)
                screenManager.AddScreen(screen, controllingPlayer);
        }
    }
}
