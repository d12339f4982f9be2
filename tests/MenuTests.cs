/*
 * Checks the menus of a freshly started game: window size, screen stack and music at start,
 * wrap-around selection, the levels menu and the two ways out. Each test gets the game on the main
 * menu from GameHost.Run and calls HandleInput with built key or pad states, stepping frames only
 * where a screen must finish leaving.
 */
using System.Collections.Generic;
using System.Linq;
using Farmageddon;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class MenuTests
{
    [Fact]
    public void GameStartsOnTheMainMenuOverTheMenuBackgroundWithItsMusic()
    {
        GameHost.Run(game =>
        {
            Assert.Equal(new Point(1280, 720), game.GraphicsDevice.Viewport.Bounds.Size);
            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) },
                         game.Screens().Select(s => s.GetType()));
            // MusicAtStart is read after the first frame, since the game's sound starts only once
            // in the process.
            Assert.Equal(SoundState.Playing, GameHost.MusicAtStart);
        });
    }

    [Fact]
    public void SelectionWrapsAtBothEndsWithKeysAndPad()
    {
        GameHost.Run(game =>
        {
            MainMenuScreen menu = game.Top<MainMenuScreen>();
            menu.HandleInput(GameHost.Keys(Keys.Up));
            // Up from the first entry wraps to the last, index 1 of the main menu's two; D-pad
            // down wraps back to 0.
            Assert.Equal(1, menu.Field<int>("selectedEntry"));
            menu.HandleInput(GameHost.Pad(GameHost.Buttons(Buttons.DPadDown)));
            Assert.Equal(0, menu.Field<int>("selectedEntry"));
        });
    }

    [Fact]
    public void PlayOpensTheLevelsMenuAndBackReturns()
    {
        GameHost.Run(game =>
        {
            game.Top<MainMenuScreen>().HandleInput(GameHost.Pad(GameHost.Buttons(Buttons.A)));
            LevelsMenuScreen levels = game.Top<LevelsMenuScreen>();
            Assert.Equal(new[] { "Level 1: Earth", "Level 2: Mars", "Back" }, levels.Field<List<MenuEntry>>("menuEntries").Select(e => e.Text));

            // Up from Level 1 wraps to Back; forty frames let the levels menu finish leaving so
            // the main menu is active again.
            levels.HandleInput(GameHost.Keys(Keys.Up));
            levels.HandleInput(GameHost.Keys(Keys.Enter));
            game.Step(40);
            Assert.DoesNotContain(levels, game.Screens());
            Assert.True(game.Top<MainMenuScreen>().IsActive);
        });
    }

    [Fact]
    public void ExitEndsTheProgramAndSoDoesCancel()
    {
        GameHost.Run(game =>
        {
            int exits = 0;
            // Exit requests are counted through the Exiting event.
            game.Exiting += (sender, e) => exits++;
            MainMenuScreen menu = game.Top<MainMenuScreen>();
            // Down then Enter selects Exit; Escape on the main menu cancels, which must request an
            // exit too, making two.
            menu.HandleInput(GameHost.Keys(Keys.Down));
            menu.HandleInput(GameHost.Keys(Keys.Enter));
            game.Step();
            menu.HandleInput(GameHost.Keys(Keys.Escape));
            game.Step();
            Assert.Equal(2, exits);
        });
    }
}
