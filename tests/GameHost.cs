using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Farmageddon;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Runs each test on one thread of its own, the one that owns the graphics device, in a new
/// game that has run its first frame; and the means to drive it.
/// </summary>
static class GameHost
{
    static readonly BlockingCollection<System.Action> work = new BlockingCollection<System.Action>();

    static GameHost()
    {
        Thread thread = new Thread(() => { foreach (System.Action job in work.GetConsumingEnumerable()) job(); });
        thread.IsBackground = true;
        thread.Start();
    }

    static FarmageddonGame game;

    /// <summary>
    /// The state of the ScreenManager's sound after the game's first frame.
    /// </summary>
    public static SoundState MusicAtStart;

    /// <summary>
    /// One game serves every test, as MonoGame's sound can't start twice in a process; each test
    /// finds it back on the main menu over the menu background, as the program starts.
    /// </summary>
    public static void Run(Action<FarmageddonGame> test)
    {
        Exception error = null;
        using (ManualResetEventSlim done = new ManualResetEventSlim())
        {
            work.Add(() =>
            {
                try
                {
                    if (game == null)
                    {
                        game = new FarmageddonGame();
                        game.RunOneFrame();
                        MusicAtStart = game.Manager().Field<SoundEffectInstance>("sei").State;
                    }
                    else
                        LoadingScreen.Load(game.Manager(), false, null, new BackgroundScreen(null), new MainMenuScreen());
                    game.RunOneFrame();
                    test(game);
                }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            });
            done.Wait();
        }
        if (error != null)
            ExceptionDispatchInfo.Capture(error).Throw();
    }

    public static void Step(this Game game, int frames = 1)
    {
        for (int i = 0; i < frames; i++)
            game.RunOneFrame();
    }

    public static ScreenManager Manager(this Game game)
    {
        return game.Components.OfType<ScreenManager>().Single();
    }

    public static GameScreen[] Screens(this Game game)
    {
        return game.Manager().GetScreens();
    }

    public static T Top<T>(this Game game) where T : GameScreen
    {
        return (T)game.Screens().Last(s => s is T);
    }

    /// <summary>
    /// Input in which these keys are newly down on every keyboard.
    /// </summary>
    public static InputState Keys(params Keys[] keys)
    {
        InputState input = new InputState();
        for (int i = 0; i < InputState.MaxInputs; i++)
            input.CurrentKeyboardStates[i] = new KeyboardState(keys);
        return input;
    }

    /// <summary>
    /// Input in which player one's pad is in this state and was released before.
    /// </summary>
    public static InputState Pad(GamePadState pad)
    {
        InputState input = new InputState();
        input.CurrentGamePadStates[0] = pad;
        return input;
    }

    public static GamePadState Buttons(params Buttons[] buttons)
    {
        return new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons);
    }

    public static T Field<T>(this object owner, string name)
    {
        Type type = owner.GetType();
        FieldInfo field = null;
        for (; field == null; type = type.BaseType)
            field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        return (T)field.GetValue(owner);
    }
}

/// <summary>
/// Reaching and playing a level the way the menus and the gameplay screen do it.
/// </summary>
static class Level
{
    /// <summary>
    /// From the main menu: "Play Game", then the levels menu entry that lies this many entries
    /// down. The level waits behind its tutorial.
    /// </summary>
    public static GameplayScreen Open(FarmageddonGame game, int entriesDown = 0)
    {
        game.Top<MainMenuScreen>().HandleInput(GameHost.Keys(Keys.Enter));
        LevelsMenuScreen levels = game.Top<LevelsMenuScreen>();
        for (int i = 0; i < entriesDown; i++)
            levels.HandleInput(GameHost.Keys(Keys.Down));
        levels.HandleInput(GameHost.Keys(Keys.Enter));
        game.Step();
        return game.Top<GameplayScreen>();
    }

    /// <summary>
    /// Opens level 1 and presses A once the tutorial has had its time.
    /// </summary>
    public static GameplayScreen Start(FarmageddonGame game)
    {
        GameplayScreen level = Open(game);
        game.Step(61);
        level.HandleInput(GameHost.Pad(GameHost.Buttons(Buttons.A)));
        return level;
    }

    /// <summary>
    /// Gameplay updates with player one's pad pressed into this state on the first and held
    /// in it after.
    /// </summary>
    public static void Play(this GameplayScreen level, GamePadState pad, int updates = 1)
    {
        InputState input = GameHost.Pad(pad);
        for (int i = 0; i < updates; i++)
        {
            level.HandleInput(input);
            input.LastGamePadStates[0] = pad;
        }
    }

    public static void Play(this GameplayScreen level, int updates = 1)
    {
        level.Play(new GamePadState(), updates);
    }

    public static UFO Player(this GameplayScreen level)
    {
        return level.Field<UFO>("Player");
    }

    public static List<Sprite> Sprites(this GameplayScreen level, string group)
    {
        return level.Field<Dictionary<string, List<Sprite>>>("SpriteList")[group];
    }

    public static GamePadState Trigger()
    {
        return new GamePadState(Vector2.Zero, Vector2.Zero, 0, 1, new Buttons[0]);
    }
}
