/*
 * Shows a two-entry upgrades menu for a player's UFO. Choosing the weapons entry pushes a weapon
 * upgrade screen for the same UFO on top of this menu, and Back is wired to the base OnCancel
 * handler.
 */
namespace Farmageddon
{
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using Microsoft.Xna.Framework.Input;
	using Microsoft.Xna.Framework.Content;
	using Microsoft.Xna.Framework.Storage;
	using Microsoft.Xna.Framework.GamerServices;
	
	/// <summary>
	///  The upgrade menu lets the player choose what to upgrade
	///  or go back.
	/// </summary>
	internal class UpgradeScreen : MenuScreen
	{
	    #region Initialization



		/// <summary>
		/// Kept so the weapons screen acts on this same player.
		/// </summary>
		UFO mPlayer;
		
		/// <summary>
        /// Constructor.
        /// </summary>
		public UpgradeScreen(UFO player)
		: base("Upgrades")
		{
			mPlayer = player;
			var updateWeapons = new MenuEntry("Upgrade weapons");
			var back = new MenuEntry("Back");

			updateWeapons.Selected += UpgradeWeapon;
			back.Selected += OnCancel;

			MenuEntries.Add(updateWeapons);
			MenuEntries.Add(back);
		}

		#endregion

		private void UpgradeWeapon(object sender, PlayerIndexEventArgs e)
		{
			ScreenManager.AddScreen(new UpdateWeaponsScreen(mPlayer), null);
		}
	}
}
