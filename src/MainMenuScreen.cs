/*
 * Builds the first menu from two entries wired to handlers, and adds the levels menu above it
 * rather than replacing it.
 */
using Microsoft.Xna.Framework;

namespace Farmageddon
{
    /// <summary>
    /// The first menu: play opens the levels menu, and exit (or cancel) ends the program.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        public MainMenuScreen()
            : base("Main Menu")
        {
            MenuEntry playGameMenuEntry = new MenuEntry("Play Game");
            MenuEntry exitMenuEntry = new MenuEntry("Exit");

            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            // Exit reuses the cancel handler, so the override below governs both.
            exitMenuEntry.Selected += OnCancel;

            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The choosing player becomes the levels menu's controlling player.
            ScreenManager.AddScreen(new LevelsMenuScreen(), e.PlayerIndex);
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ScreenManager.Game.Exit();
        }
    }
}
