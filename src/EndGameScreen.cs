/*
 * Shows an end-of-game message that, once the controlling player presses menu select, removes
 * itself and adds a Credits screen in its place.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;


namespace Farmageddon
{
    class EndGameScreen : MessageBoxScreen
    {
        /// <summary>
        /// Defaults to true, so the "A button = ok" hint is appended.
        /// </summary>
        public EndGameScreen(string message)
            : this (message, true)
        {
        }

        /// <summary>
        /// Passes false to the base constructor, then sets message here, adding the hint only when
        /// includeUsageText is true.
        /// </summary>
        public EndGameScreen(string message, bool includeUsageText)
            : base(message, false)
        {

            if (includeUsageText)
            {
                this.message = message + "\nA button = ok";
            }
            else
            {
                this.message = message;
            }
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // We close the message box on menu select
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                //The message box Accepted handler
                //Remove the message box and show the credits

                this.ScreenManager.RemoveScreen(this);
                // Passing null as the controlling player here means no player is given for the
                // credits screen.
                this.ScreenManager.AddScreen(new Credits(this.ScreenManager), null);
            }
        }
    }
}
