using Microsoft.Xna.Framework;

namespace Farmageddon
{
    /// <summary>
    /// Lists the UFO's weapons with their levels; choosing one buys its next level for
    /// PINK_COW_PRICE pink cows. Nothing is charged when the weapon is at its highest level or
    /// the player can't pay.
    /// </summary>
    class UpdateWeaponsScreen : MenuScreen
    {
        const int PINK_COW_PRICE = 5;
        UFO mPlayer;

        public UpdateWeaponsScreen(UFO player)
            : base("Weapons")
        {
            mPlayer = player;

            foreach (Beam weapon in player.GetWeapons())
            {
                MenuEntry entry = new MenuEntry(string.Empty);
                SetMenuEntryText(entry, weapon);
                entry.Selected += delegate { BuyUpgrade(entry, weapon); };
                MenuEntries.Add(entry);
            }

            MenuEntry back = new MenuEntry("Back");
            back.Selected += OnCancel;
            MenuEntries.Add(back);
        }

        void SetMenuEntryText(MenuEntry entry, Beam weapon)
        {
            entry.Text = weapon.GetType().Name + " level " + weapon.Level +
                (weapon.CanUpgrade() ? " (" + PINK_COW_PRICE + " pink cows)" : " (highest)");
        }

        void BuyUpgrade(MenuEntry entry, Beam weapon)
        {
            if (weapon.CanUpgrade() && mPlayer.CanBuy(0, PINK_COW_PRICE, 0))
                weapon.Upgrade();
            SetMenuEntryText(entry, weapon);
        }
    }
}
