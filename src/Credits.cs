/*
 * Shows the credits. The constructor clears every screen, stacks a black background and the
 * credits image, and switches the music to the credits track. Update counts its calls and, after
 * 600 of them, restores the menu music and swaps this screen for the main menu; a fresh press of A
 * does the same at once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Farmageddon
{
    class Credits : GameScreen
    {
        /// <summary>
        /// Measured in Update calls, not seconds.
        /// </summary>
        private float TimeOnScreen = 10 * 60;
        private float timer;

        public Credits(ScreenManager SM)
        {
            this.ScreenManager = SM;
            foreach (GameScreen currScreen in this.ScreenManager.GetScreens())
            {
                this.ScreenManager.RemoveScreen(currScreen);
            }

            this.ScreenManager.AddScreen(new BackgroundScreen("black"));
            this.ScreenManager.AddScreen(new BackgroundScreen("credits"));
            {
                SoundEffect sound = this.ScreenManager.Game.Content.Load<SoundEffect>("audio/Credits");
                this.ScreenManager.SetSound(sound);
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            timer++;
            if (timer >= TimeOnScreen)
            {
                this.ScreenManager.StopSound();
                SoundEffect sound = this.ScreenManager.Game.Content.Load<SoundEffect>("audio/Menu");
                this.ScreenManager.SetSound(sound);
                this.ScreenManager.RemoveScreen(this);
                this.ScreenManager.AddScreen(new BackgroundScreen(null));
                this.ScreenManager.AddScreen(new MainMenuScreen());
            }
            // The base update is always told the screen is focused and uncovered, whatever the
            // caller passed.
            base.Update(gameTime, false, false);
        }

        public override void HandleInput(InputState input)
        {
            // Only the first pad slot is read.
            int playerIndex = 0;

            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            GamePadState LastGamePadState = input.LastGamePadStates[playerIndex];

            // Comparing with the previous pad state acts only on the press itself, so an A held
            // down from the earlier screen triggers nothing until it is released and pressed
            // again.
            if (gamePadState.Buttons.A == ButtonState.Pressed)
            {
                if (LastGamePadState.Buttons.A != ButtonState.Pressed)
                {
                    this.ScreenManager.StopSound();
                    SoundEffect sound = this.ScreenManager.Game.Content.Load<SoundEffect>("audio/Menu");
                    this.ScreenManager.SetSound(sound);
                    this.ScreenManager.RemoveScreen(this);
                    this.ScreenManager.AddScreen(new BackgroundScreen(null));
                    this.ScreenManager.AddScreen(new MainMenuScreen());
                }
            }
        }
    }
}
