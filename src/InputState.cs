/*
 * Reads the keyboard and up to four gamepads once per update and keeps the previous reading beside
 * each, so a press is found by comparing the two. Update must run once each frame before any
 * query; a second call in one frame would make last and current equal and lose presses. Every menu
 * and pause query reduces to IsNewPress, which asks one controlling player or all of them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Farmageddon
{
    /// <summary>
    /// The keyboard and gamepad of each player, as read this update and the one before, and the
    /// menu actions that they make. A press counts only on the update its key or button goes
    /// down.
    /// </summary>
    public class InputState
    {
        public const int MaxInputs = 4;

        /// <summary>
        /// Indexed by (int)PlayerIndex; the Last arrays hold the previous update's readings.
        /// </summary>
        public readonly KeyboardState[] CurrentKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];
        public readonly KeyboardState[] LastKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] LastGamePadStates = new GamePadState[MaxInputs];

        /// <summary>
        /// Stays true once a pad has been seen, so that losing it can pause the game.
        /// </summary>
        public readonly bool[] GamePadWasConnected = new bool[MaxInputs];

        public void Update()
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                // Copying before reading keeps last and current exactly one update apart.
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                // One keyboard serves every player.
                CurrentKeyboardStates[i] = Keyboard.GetState();
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                // Only ever set to true, never cleared.
                if (CurrentGamePadStates[i].IsConnected)
                    GamePadWasConnected[i] = true;
            }
        }

        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Every slot holds the same keyboard, so with no controlling player a key press is
            // always reported as PlayerIndex.One, the first slot checked.
            return IsNewPress(i => CurrentKeyboardStates[i].IsKeyDown(key) && LastKeyboardStates[i].IsKeyUp(key),
                              controllingPlayer, out playerIndex);
        }

        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(i => CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button),
                              controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// With no controlling player every player is asked, and playerIndex tells who pressed.
        /// </summary>
        bool IsNewPress(Func<int, bool> pressed, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                playerIndex = (PlayerIndex)i;
                // Players are checked from One to Four, so when several press together the lowest
                // index wins.
                if ((controllingPlayer == null || controllingPlayer == playerIndex) && pressed(i))
                    return true;
            }
            // With no press the out value falls back to the controlling player, or One when there
            // is none, so callers always get a defined value.
            playerIndex = controllingPlayer ?? PlayerIndex.One;
            return false;
        }

        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // The || stops at the first match, so playerIndex comes from that check; a failed
            // check only leaves the fallback for the next to overwrite.
            return IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Escape and Back are shared with IsPauseGame, so a screen asking both on one update
            // sees one press twice.
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }

        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Up, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
        }

        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Down, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Start also counts as menu select; which meaning applies depends on the screen that asks.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }
    }
}
