// Stand-in for an Xbox-style gamepad: attaches an SDL2 virtual game controller, which MonoGame
// reports as the pad of player one, and sets its sticks, triggers and buttons from the keyboard
// on every update. The keys are kept apart from those that the menus read from the keyboard.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

class VirtualGamePad : GameComponent
{
    const string SDL = "SDL2-2.0.so.0";
    [DllImport(SDL)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
    [DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
    [DllImport(SDL)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
    [DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

    // SDL's axes: 0, 1 left stick X and Y; 2, 3 right stick X and Y (negative is up); 5 right trigger.
    static readonly (int axis, Keys minus, Keys plus)[] Sticks =
    {
        (0, Keys.A, Keys.D), (1, Keys.W, Keys.S), (2, Keys.J, Keys.L), (3, Keys.I, Keys.K),
    };
    const int RightTriggerAxis = 5;
    const Keys RightTriggerKey = Keys.F;

    // SDL's buttons: 0 A, 1 B, 4 Back, 6 Start, 9 left shoulder, 10 right shoulder, 11 D-pad up, 12 D-pad down.
    static readonly (int button, Keys key)[] ButtonKeys =
    {
        (0, Keys.Z), (1, Keys.X), (4, Keys.Back), (6, Keys.P),
        (9, Keys.Q), (10, Keys.E), (11, Keys.T), (12, Keys.G),
    };

    IntPtr joystick;

    public VirtualGamePad(Game game) : base(game) { }

    public override void Initialize()
    {
        int index = SDL_JoystickAttachVirtual(1, 6, 21, 0);
        joystick = SDL_JoystickOpen(index);
        base.Initialize();
    }

    public override void Update(GameTime gameTime)
    {
        KeyboardState keys = Keyboard.GetState();

        foreach (var stick in Sticks)
        {
            int value = (keys.IsKeyDown(stick.plus) ? 1 : 0) - (keys.IsKeyDown(stick.minus) ? 1 : 0);
            SDL_JoystickSetVirtualAxis(joystick, stick.axis, (short)(value * short.MaxValue));
        }
        SDL_JoystickSetVirtualAxis(joystick, RightTriggerAxis, keys.IsKeyDown(RightTriggerKey) ? short.MaxValue : short.MinValue);

        foreach (var button in ButtonKeys)
            SDL_JoystickSetVirtualButton(joystick, button.button, (byte)(keys.IsKeyDown(button.key) ? 1 : 0));
    }
}
