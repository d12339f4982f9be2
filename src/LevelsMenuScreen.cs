namespace Farmageddon
{
	using System.IO.IsolatedStorage;
	using System.Xml.Serialization;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Storage;
	using Farmageddon;
	
	/// <summary>
	///  The levels menu lets the player pick a level to play
	///  or go back.
	/// </summary>
	internal class LevelsMenuScreen : MenuScreen
	{
	    #region Initialization



		MenuEntry Level1MenuEntry;
		MenuEntry Level2MenuEntry;
		MenuEntry Level3MenuEntry;
		MenuEntry back;

		/// <summary>
        /// Constructor.
        /// </summary>
		public LevelsMenuScreen()
			: base("Levels")
		{
			// Create our menu entries.
			Level1MenuEntry = new MenuEntry(string.Empty);
			Level2MenuEntry = new MenuEntry(string.Empty);
			Level3MenuEntry = new MenuEntry(string.Empty);
			
			// Must run after the entries above are created, because it writes their Text.
			SetMenuEntryText();
			back = new MenuEntry("Back");

			// Hook up menu event handlers.
			Level1MenuEntry.Selected += Level1MenuEntrySelected;
			Level2MenuEntry.Selected += Level2MenuEntrySelected;
			Level3MenuEntry.Selected += Level3MenuEntrySelected;
			back.Selected += OnCancel;

			// Add entries to the menu.
			MenuEntries.Add( Level1MenuEntry );
			MenuEntries.Add( Level3MenuEntry );
			MenuEntries.Add( back );
		}
		#endregion
		
		#region Handle Input

		/// <summary>
		/// Sets our text for each menu item 
		/// </summary>
		void SetMenuEntryText()
		{
			Level1MenuEntry.Text = "Level 1: Earth";
			// Level3MenuEntry is labelled "Level 2: Mars" but its handler starts
			// GameplayScreen(3).
			Level3MenuEntry.Text = "Level 2: Mars";
		}

		
		#endregion

		#region Level Selection

		/// <summary>
		/// The level 1 menu entry has been selected.
		/// </summary>
		void Level1MenuEntrySelected(object sender, PlayerIndexEventArgs e)
		{
			// Menu sound is stopped before loading, so it does not carry over into gameplay.
			ScreenManager.StopSound();
			// Every level loads behind the "milkyway" background; only the number passed to
			// GameplayScreen differs.
			LoadingScreen.Load( ScreenManager, false, e.PlayerIndex,
				new BackgroundScreen("milkyway"),
				new GameplayScreen(1));
		}

		/// <summary>
		/// The level 2 menu entry has been selected.
		/// </summary>
		void Level2MenuEntrySelected(object sender, PlayerIndexEventArgs e)
		{
		}


		/// <summary>
		/// The level 3 menu entry has been selected.
		/// </summary>
		void Level3MenuEntrySelected(object sender, PlayerIndexEventArgs e)
		{
			ScreenManager.StopSound();
			LoadingScreen.Load( ScreenManager, false, e.PlayerIndex,
				new BackgroundScreen("milkyway"),
				new GameplayScreen(3));
		}

		#endregion

	}
}
