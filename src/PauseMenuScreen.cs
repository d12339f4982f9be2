/*
 * Builds the in-game pause menu with five entries and routes each one to a handler. Resume uses
 * the base menu's cancel handler, Controls and Victory/Defeat open text pop-ups, Purchase opens
 * the upgrade screen for the UFO passed in, and Quit asks for confirmation before loading the main
 * menu.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Farmageddon
{
    class PauseMenuScreen : MenuScreen
    {
        /// <summary>
        /// This is the UFO that GameplayScreen passes in; it is handed on to UpgradeScreen so that
        /// purchases act on it.
        /// </summary>
        UFO mPlayer;
        public PauseMenuScreen(UFO player) : base("Paused")
        {
            // Create our menu entries.
            mPlayer = player;
            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume Game");
            MenuEntry controlsMenuEntry = new MenuEntry("Controls");
            MenuEntry purchaseUpgradesMenuEntry = new MenuEntry("Purchase upgrades");
            MenuEntry conditionsMenuEntry = new MenuEntry("Victory/Defeat");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit Game");

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;
            // Quit goes through a confirmation box rather than leaving the game directly.
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;
            purchaseUpgradesMenuEntry.Selected += EnterPurchaseMenu;
            controlsMenuEntry.Selected += ControlsSelected;
            conditionsMenuEntry.Selected += ConditionsSelected;

            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(controlsMenuEntry);
            MenuEntries.Add(purchaseUpgradesMenuEntry);
            MenuEntries.Add(conditionsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }
        private void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Are you sure you want to quit this game?");

            // Nothing leaves the game unless the box raises Accepted.
            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        private void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Hands LoadingScreen the background and main menu screens to show next.
            LoadingScreen.Load(ScreenManager, false, null, new GameScreen[]
            {
                new BackgroundScreen(null),
                new MainMenuScreen()
            });
        }

        private void EnterPurchaseMenu(object sender, PlayerIndexEventArgs e)
        {
            // Added on top of the pause menu, which is not removed.
            ScreenManager.AddScreen(new UpgradeScreen(mPlayer));
        }

        private void ControlsSelected(object sender, PlayerIndexEventArgs e)
        {
            // Each line ends in a newline so the pop-up shows one control per line.
            String text = "Controls\n" +
                          "Left Thumbstick - Move UFO\n" +
                          "Right Thumbstick - Move reticule\n" +
                          "Right Trigger - Use selected weapon\n" +
                          "Bumpers - Shift left/right one weapon\n" +
                          "D-Pad Up - Upgrade current weapon (5 pink cows)\n";
            MessageBoxScreen popup = new MessageBoxScreen(text, false);
            ScreenManager.AddScreen(popup, ControllingPlayer);
        }
        private void ConditionsSelected(object sender, PlayerIndexEventArgs e)
        {
            String text = "Victory Conditions! \n" +
                          "   Destroy all the barns then catch the golden cow that appears! \n" +
                          " \n" +
                          "Defeat Conditions! \n" +
                          "   Run out of fuel \n";
            MessageBoxScreen popup = new MessageBoxScreen(text, false);
            ScreenManager.AddScreen(popup, ControllingPlayer);
        }

    }
}
