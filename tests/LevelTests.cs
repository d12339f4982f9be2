/*
 * Drives whole levels in GameHost's shared game and checks loading, the tutorial pause, placement
 * on the planet, flight, fuel, cows, farmers and defeat. Each test reaches a level with Level.Open
 * or Level.Start. It then mixes Level.Play, which hands pad input straight to the gameplay screen,
 * with game.Step, which runs real frames. Private state is read and set through GameHost.Field, so
 * the asserts depend on the field names of the game's classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Farmageddon;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Atan2 gives the direction in radians between -π and π, so differences of these angles are
    /// wrapped before being compared.
    /// </summary>
    static float Angle(Vector2 v)
    {
        return (float)Math.Atan2(v.Y, v.X);
    }

    [Fact]
    public void EarthLoadsSevenFarmsAndWaitsBehindTheTutorialForAOrB()
    {
        GameHost.Run(game =>
        {
            GameplayScreen level = Level.Open(game);
            // The tutorial splash, GameSplash, sits between the menu background and the level.
            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(GameSplash), typeof(GameplayScreen) },
                         game.Screens().Select(s => s.GetType()));
            // Earth's groups hold one planet, seven farms with a farmer each, 70 cows (ten for
            // each farm) and 1000 environment sprites.
            Assert.Equal(new[] { 1, 7, 7, 70, 1000 },
                         new[] { "Planet", "Farm", "Farmer", "Cow", "Environment" }.Select(g => level.Sprites(g).Count));

            // A still held from the menu does not skip the tutorial.
            level.HandleInput(GameHost.Pad(GameHost.Buttons(Buttons.A)));
            game.Step();
            // The tutorial keeps the level paused.
            Assert.True(level.pause);

            // Sixty more frames give the tutorial its time, so B now counts; the forty frames
            // after let the splash leave the stack.
            game.Step(60);
            level.HandleInput(GameHost.Pad(GameHost.Buttons(Buttons.B)));
            game.Step(40);
            Assert.False(level.pause);
            Assert.Empty(game.Screens().OfType<GameSplash>());
        });
    }

    [Fact]
    public void MarsLoadsTwelveFarmsWithItsOwnFarmersAndCows()
    {
        GameHost.Run(game =>
        {
            // One entry down on the levels menu is Level 2: Mars.
            GameplayScreen level = Level.Open(game, 1);
            Assert.Equal(12, level.Sprites("Farm").Count);
            // Mars loads its farmer frames and cow graphics from the Mars texture folders, checked
            // on the first of each.
            Assert.Equal("textures/MarsTextures/Farmer/mfarmer0", ((Farmer)level.Sprites("Farmer")[0]).Frames["IDLE"].Name);
            Assert.StartsWith("textures/MarsTextures/Cow/mcow", level.Sprites("Cow")[0].Graphic.Name);
        });
    }

    [Fact]
    public void PlanetSpritesStandOnTheSurfaceAndTheRadarTurnsWithThem()
    {
        GameHost.Run(game =>
        {
            GameplayScreen level = Level.Start(game);
            Planet planet = (Planet)level.Sprites("Planet")[0];
            Farm farm = (Farm)level.Sprites("Farm")[0];
            // One update and one frame place the sprites on the planet before their positions are
            // read.
            level.Play();
            game.Step();

            // The farm must stand within one farm height of the planet's rim, which is half the
            // diameter from its centre.
            float radius = (farm.GetWorldCoordinate() - planet.Pos).Length();
            Assert.InRange(radius, planet.Diameter() / 2 - farm.Graphic.Height, planet.Diameter() / 2 + farm.Graphic.Height);

            // psMirror links each radar blip to the sprite it mirrors.
            RadarBlip blip = level.Field<List<RadarBlip>>("RadarBlips").Single(b => b.psMirror == farm);
            Radar radar = level.Field<Radar>("Radar");
            // A quarter turn of the planet must turn the farm's blip about the radar's centre by
            // the same angle, to two decimals; wrapping keeps a jump across ±π from splitting the
            // two.
            float blipAngle = Angle(blip.Pos - radar.Pos), planetAngle = planet.Rotation;
            planet.Rotation += MathHelper.PiOver2;
            level.Play();
            game.Step();
            Assert.Equal(MathHelper.WrapAngle(planet.Rotation - planetAngle),
                         MathHelper.WrapAngle(Angle(blip.Pos - radar.Pos) - blipAngle), 2);

            // The radar is a planet of one texture: no quarters to move, its height its diameter.
            radar.SetPosition(radar.Pos);
            // The radar runs the planet's placement steps before its diameter is read.
            radar.SyncRotation();
            Assert.Equal(radar.Graphic.Height * radar.Scale, radar.Diameter());
        });
    }

    [Fact]
    public void TheStickFliesTheUfoWithinItsBoundsFuelBurnsAndMethaneRefuels()
    {
        GameHost.Run(game =>
        {
            GameplayScreen level = Level.Start(game);
            UFO ufo = level.Player();
            Vector2 start = ufo.Pos;

            // At rest in the middle of its bounds the UFO neither spins the planet nor drifts.
            level.Play();
            // At rest the planet must not spin and the UFO must not move.
            Assert.Equal(0, ((Planet)level.Sprites("Planet")[0]).SpinSpeed);
            Assert.Equal(start, ufo.Pos);

            // Pad Y points up, so (1, -1) is right and down on screen; 300 held updates push the
            // UFO into the bottom-right corner of Clamp, where it stops.
            level.Play(new GamePadState(new Vector2(1, -1), Vector2.Zero, 0, 0, new Buttons[0]), 300);
            Assert.True(ufo.Pos.X > start.X && ufo.Pos.Y > start.Y);
            Assert.Equal(ufo.Clamp.Right, ufo.Pos.X);
            Assert.Equal(ufo.Clamp.Bottom, ufo.Pos.Y);
            Assert.True(level.Field<Camera2D>("Camera").Zoom > 0.5f);
            // A new tweening camera told to zoom to .5 gets only a .995 scale after one update, so
            // zoom eases rather than jumps.
            Camera2D easing = new Camera2D { TweenZoom = true };
            easing.Zoom = .5f;
            easing.Update();
            Assert.Equal(.995f, easing.get_transformation(game.GraphicsDevice).M11, 4);
            Assert.NotEqual(0, ((Planet)level.Sprites("Planet")[0]).SpinSpeed);
            Assert.True(ufo.fuel < UFO.MAX_FUEL);

            // With the counter one short of restockTime, the next update is the one that restocks.
            ufo.fuel = 100;
            ufo.counter = ufo.restockTime - 1;
            level.Play();
            Assert.True(ufo.getDisplay_Gained_Fuel());
            // Restocking turns ammo into fuel at FuelToAmmoRatio; the 1 subtracted allows for what
            // the same update burns.
            Assert.True(ufo.fuel > 100 + ufo.Ammo * ufo.FuelToAmmoRatio - 1);
        });
    }

    [Fact]
    public void CowsWanderNearTheirFarmAndFarmsSpawnNewOnes()
    {
        GameHost.Run(game =>
        {
            GameplayScreen level = Level.Start(game);
            Cow cow = (Cow)level.Sprites("Cow")[0];
            // After 600 updates the cow must still be within its tolerance of where it started on
            // the planet, with .01 of slack for float rounding.
            level.Play(600);
            Assert.InRange(cow.PlanetPos, cow.StartPos - cow.GetTolerance() - 0.01f, cow.StartPos + cow.GetTolerance() + 0.01f);

            Farm farm = (Farm)level.Sprites("Farm")[0];
            // Taking one cow off the total must, within 480 updates, bring the farm back to ten
            // and add exactly one cow sprite.
            farm.RemoveFromCowTotal();
            int cows = level.Sprites("Cow").Count;
            level.Play(480);
            Assert.Equal(10, farm.NumberOfCows);
            Assert.Equal(cows + 1, level.Sprites("Cow").Count);
        });
    }

    [Fact]
    public void FarmersTurnAngryNearTheUfoAndAttackIt()
    {
        GameHost.Run(game =>
        {
            GameplayScreen level = Level.Start(game);
            UFO ufo = level.Player();
            Farmer farmer = (Farmer)level.Sprites("Farmer")[0];
            level.Play();
            // The UFO goes 100 units above the farmer, and its Clamp is widened so it stays there.
            ufo.Pos = farmer.GetWorldCoordinate() - new Vector2(0, 100);
            ufo.Clamp = new Rectangle(-5000, -5000, 10000, 10000);

            // Updating the farmer alone lets only it react while the UFO stays put.
            farmer.Update(new GamePadState(), level.Field<Dictionary<string, List<Sprite>>>("SpriteList"));
            Assert.Equal(Farmer.FarmerState.angry, farmer.state);

            // At most 140 farmer updates are allowed for an attack to set Repair.
            for (int i = 0; i < 140 && !ufo.Repair; i++)
                farmer.Update(new GamePadState(), level.Field<Dictionary<string, List<Sprite>>>("SpriteList"));
            Assert.True(ufo.Repair);

            float fuel = ufo.fuel;
            level.Play();
            // While Repair is set, one update must burn at least 0.075 fuel, three times 0.025,
            // less .001 for rounding.
            Assert.True(fuel - ufo.fuel >= 0.025f * 3 - 0.001f);
            level.Play();
            // A further update must turn the fuel gauge red.
            Assert.Equal(Color.Red, level.Field<FuelGuage>("FG").DrawColor);
        });
    }

    [Fact]
    public void RunningOutOfFuelShowsDefeatThenTheCreditsThenTheMainMenu()
    {
        GameHost.Run(game =>
        {
            GameplayScreen level = Level.Start(game);
            // Empty fuel ends the level on the next update.
            level.Player().fuel = 0;
            level.Play();

            // The background's texture name becomes Defeat.
            Assert.Equal("Defeat", game.Top<BackgroundScreen>().Field<string>("texture"));
            EndGameScreen end = game.Top<EndGameScreen>();
            Assert.Equal("You ran out of fuel!\nA button = ok", end.Field<string>("message"));

            // A on the end screen moves to the credits, shown over the credits background.
            end.HandleInput(GameHost.Pad(GameHost.Buttons(Buttons.A)));
            Credits credits = game.Top<Credits>();
            Assert.Equal("credits", game.Top<BackgroundScreen>().Field<string>("texture"));

            // A on the credits plus one frame leaves the main menu last on the stack.
            credits.HandleInput(GameHost.Pad(GameHost.Buttons(Buttons.A)));
            game.Step();
            Assert.Equal(typeof(MainMenuScreen), game.Screens().Last().GetType());
        });
    }
}
