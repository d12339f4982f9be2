/*
 * Tests the UFO's weapons and what they cause: abductions by the tractor beam, Bullzooka shots,
 * farms burning and farmers knocked out, upgrades by D-pad and through the pause menu's shop, the
 * golden cow's win, and the pause menu. Hover sets most scenes by turning the planet so a sprite
 * sits on top and parking the UFO above it. Shots are either fired with the right trigger through
 * Level.Play or built as ProjectileCow objects and dropped into the Projectile group to hit a
 * chosen point.
 */
using System.Collections.Generic;
using System.Linq;
using Farmageddon;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class WeaponTests
{
    static GamePadState Press(Buttons button)
    {
        return GameHost.Buttons(button);
    }

    /// <summary>
    /// Turns the planet until the sprite is at its top, and puts the UFO this far above it.
    /// </summary>
    static void Hover(GameplayScreen level, PlanetSprite target, float height)
    {
        // Rotating by minus the sprite's planet angle brings that angle to zero, which Hover takes
        // as the top.
        target.Planet.Rotation = -target.PlanetPos;
        // One update moves the sprite to the new rotation before its world position is read.
        level.Play();
        level.Player().Pos = target.GetWorldCoordinate() - new Vector2(0, height);
        // Zeroing vDirection keeps leftover velocity from carrying the UFO off its spot.
        level.Player().vDirection = Vector2.Zero;
    }

    [Fact]
    public void TheTractorBeamLiftsCowsIntoTheUfoWhereTheyCountByColour()
    {
        GameHost.Run(game =>
        {
            GameplayScreen level = Level.Start(game);
            UFO ufo = level.Player();
            level.Play();
            // Only pink and brown cows are picked, as the asserts below count those two colours.
            Cow cow = level.Sprites("Cow").Cast<Cow>().First(c => c is PinkCow || c is BrownCow);
            Farm farm = cow.Field<Farm>("mFarm");
            Hover(level, cow, 200);

            // One trigger update must take the cow from the Cow group, lower its farm below ten,
            // and add a CowFloater of its colour and trails to Freefloater.
            level.Play(Level.Trigger());
            Assert.DoesNotContain(cow, level.Sprites("Cow"));
            Assert.True(farm.NumberOfCows < 10);
            Assert.Contains(level.Sprites("Freefloater"), f => f is CowFloater && f.DrawColor == cow.CowColor);
            Assert.Contains(level.Sprites("Freefloater"), f => f is TractorBeamTrail);
            // A trail with no target left floats on with the rest.
            level.Sprites("Freefloater").Add(new TractorBeamTrail(globals.mCowFrames[0]));

            // Floaters that have stopped updating count as arrived; ammo, which starts at 50,
            // gains one for each, so two arrivals give 52.
            level.Play(100);
            List<Sprite> arrived = level.Sprites("Freefloater").Where(f => f is CowFloater && !f.CanUpdate).ToList();
            Assert.Equal(50 + arrived.Count, ufo.Ammo);
            // Pink and brown counters must match the colours of the arrived floaters.
            Assert.Equal(arrived.Count(f => f.DrawColor == Color.HotPink), ufo.PinkCows);
            Assert.Equal(arrived.Count(f => f.DrawColor == Color.Brown), ufo.BrownCows);
            Assert.True(ufo.PinkCows + ufo.BrownCows >= 1);
        });
    }

    [Fact]
    public void TheBullzookaFiresACowAtTheReticuleForEachAmmo()
    {
        GameHost.Run(game =>
        {
            GameplayScreen level = Level.Start(game);
            UFO ufo = level.Player();
            // RightShoulder switches the active weapon from the tractor beam to the Bullzooka.
            level.Play(Press(Buttons.RightShoulder));
            Bullzooka bullzooka = Assert.IsType<Bullzooka>(ufo.ActiveBeam());

            // Ten updates with the right stick held right move the reticule before firing.
            level.Play(new GamePadState(Vector2.Zero, new Vector2(1, 0), 0, 0, new Buttons[0]), 10);
            // One trigger press fires exactly one ProjectileCow and spends one of the 50 ammo.
            level.Play(Level.Trigger());
            ProjectileCow shot = Assert.IsType<ProjectileCow>(level.Sprites("Projectile").Single());
            Assert.Equal(49, ufo.Ammo);
            float distance = (bullzooka.Pos - shot.GetWorldCoordinate()).Length();
            // Over five held updates the shot must close at least 50 units on the Bullzooka's
            // position, and holding fires nothing more.
            level.Play(Level.Trigger(), 5);
            Assert.True((bullzooka.Pos - shot.GetWorldCoordinate()).Length() < distance - 50);
            Assert.Single(level.Sprites("Projectile"));

            ufo.Ammo = 0;
            // With no ammo, a released update then a fresh press fire nothing.
            level.Play();
            level.Play(Level.Trigger());
            Assert.Single(level.Sprites("Projectile"));
            // With displayCounter set, the next update must show a single out-of-ammo splash.
            ufo.displayCounter = 600;
            level.Play();
            Assert.Equal("textures/UI/OutOfAmmo", level.Sprites("Splash").OfType<SplashSprite>().Single().Graphic.Name);
        });
    }

    [Fact]
    public void AShotCowStartsWhereTheUfoIsAnywhereAboveThePlanet()
    {
        GameHost.Run(game =>
        {
            GameplayScreen level = Level.Start(game);
            Planet planet = (Planet)level.Sprites("Planet")[0];
            // The planet is turned so the conversion to planet coordinates is tested off its rest
            // angle.
            planet.Rotation = 0.3f;
            ProjectileCow shot = new ProjectileCow(globals.mCowFrames[0], planet);
            Vector2 world = planet.Pos + new Vector2(900, -1100);

            // Converting the point to planet coordinates and back through Update must return it to
            // one decimal place; Update gets null for the sprite list.
            shot.SetFromWorldCoords(world);
            shot.Update(new GamePadState(), null);
            Assert.Equal(world.X, shot.GetWorldCoordinate().X, 1);
            Assert.Equal(world.Y, shot.GetWorldCoordinate().Y, 1);
        });
    }

    [Fact]
    public void ShotsBurnFarmsThroughTheirStagesAndKnockOutFarmers()
    {
        GameHost.Run(game =>
        {
            GameplayScreen level = Level.Start(game);
            level.Play();
            Farm farm = (Farm)level.Sprites("Farm")[0];
            Farmer farmer = (Farmer)level.Sprites("Farmer")[0];
            Hover(level, farm, 200);
            Planet planet = farm.Planet;

            // HitAt places ready shots at a world point and runs one update in which they strike.
            void HitAt(Vector2 target, int shots = 1)
            {
                for (int i = 0; i < shots; i++)
                {
                    ProjectileCow shot = new ProjectileCow(globals.mCowFrames[0], planet);
                    shot.SetFromWorldCoords(target);
                    level.Sprites("Projectile").Add(shot);
                }
                level.Play();
            }

            // The last blow is two shots in one update, aimed low enough for the burnt-out
            // farm's hit box to hold the second too; the farm still falls once.
            int farms = globals.getFarmTotal();
            List<Farm.farmState> states = new List<Farm.farmState>();
            // Ten hits at most, so the loop ends even if the farm never falls.
            while (farm.state != Farm.farmState.destroyed && states.Count < 10)
            {
                // The first five hits land 100 below the farm's position; the sixth, index 5, is
                // two shots 180 below.
                bool last = states.Count == 5;
                HitAt(farm.GetWorldCoordinate() + new Vector2(0, last ? 180 : 100), last ? 2 : 1);
                states.Add(farm.state);
            }
            // The farm total drops by exactly one, despite two shots on the last hit.
            Assert.Equal(farms - 1, globals.getFarmTotal());
            // Six hits: damaged1, then two each at damaged2 and damaged3, then destroyed.
            Assert.Equal(new[] { Farm.farmState.damaged1, Farm.farmState.damaged2, Farm.farmState.damaged2,
                                 Farm.farmState.damaged3, Farm.farmState.damaged3, Farm.farmState.destroyed }, states);
            Assert.Equal("textures/Farms/Farm4", farm.Graphic.Name);
            level.Play();
            // Action is the game's own type here, as this file doesn't import System; the fallen
            // farm adds one to Splash.
            Assert.Single(level.Sprites("Splash").OfType<Action>());

            // Far from the UFO, which would anger the farmer instead.
            planet.Rotation = MathHelper.Pi / 3 - farmer.PlanetPos;
            level.Player().Pos = new Vector2(globals.resWidth / 2, 0);
            level.Play();
            HitAt(farmer.GetWorldCoordinate());
            // The hit knocks the farmer out and shows its DEAD frame.
            Assert.Equal(Farmer.FarmerState.KO, farmer.state);
            Assert.Equal(farmer.Frames["DEAD"], farmer.Graphic);
        });
    }

    [Fact]
    public void DPadUpUpgradesTheActiveWeaponToItsHighestLevel()
    {
        GameHost.Run(game =>
        {
            GameplayScreen level = Level.Start(game);
            UFO ufo = level.Player();
            // Width is read before upgrading to compare after.
            float width = ((TractorBeam)ufo.ActiveBeam()).BeamArea().Width;
            // One press more than MAX_LEVEL, each followed by a released update, checks that the
            // level stops at MAX_LEVEL.
            for (int i = 0; i < Beam.MAX_LEVEL + 1; i++)
            {
                level.Play(Press(Buttons.DPadUp));
                level.Play();
            }
            Assert.Equal(Beam.MAX_LEVEL, ufo.ActiveBeam().Level);
            Assert.True(((TractorBeam)ufo.ActiveBeam()).BeamArea().Width > width);

            // LeftShoulder selects the Bullzooka; one D-pad up press must bring its Damage to 10.
            level.Play(Press(Buttons.LeftShoulder));
            level.Play(Press(Buttons.DPadUp));
            Assert.Equal(10, ((Bullzooka)ufo.ActiveBeam()).Damage);
        });
    }

    [Fact]
    public void TheUpgradeScreenChargesFivePinkCowsAndRefusesWithoutThem()
    {
        GameHost.Run(game =>
        {
            GameplayScreen level = Level.Start(game);
            UFO ufo = level.Player();
            // Start opens pause; its third entry opens UpgradeScreen, whose first entry opens the
            // weapons shop.
            level.Play(Press(Buttons.Start));
            PauseMenuScreen pause = game.Top<PauseMenuScreen>();
            pause.HandleInput(GameHost.Keys(Keys.Down));
            pause.HandleInput(GameHost.Keys(Keys.Down));
            pause.HandleInput(GameHost.Keys(Keys.Enter));
            game.Top<UpgradeScreen>().HandleInput(GameHost.Keys(Keys.Enter));
            UpdateWeaponsScreen weapons = game.Top<UpdateWeaponsScreen>();

            ufo.PinkCows = 4;
            // Enter selects the first weapon; four pink cows are too few, so level and count stay.
            weapons.HandleInput(GameHost.Keys(Keys.Enter));
            Assert.Equal(1, ufo.GetWeapons()[0].Level);
            Assert.Equal(4, ufo.PinkCows);

            // Purchases at five each go on until the weapon is at its highest, then presses are
            // refused; ending on one means two purchases, 11 - 2 × 5.
            ufo.PinkCows = 11;
            for (int i = 0; i < Beam.MAX_LEVEL; i++)
                weapons.HandleInput(GameHost.Keys(Keys.Enter));
            Assert.Equal(Beam.MAX_LEVEL, ufo.GetWeapons()[0].Level);
            Assert.Equal(1, ufo.PinkCows);
        });
    }

    [Fact]
    public void DestroyingEveryFarmBringsTheGoldenCowAndCatchingItWins()
    {
        GameHost.Run(game =>
        {
            GameplayScreen level = Level.Start(game);
            // The test takes health 100 as destroying a farm; two updates must bring exactly one
            // GoldCow and its announcement splash.
            foreach (Farm farm in level.Sprites("Farm"))
                farm.SetHealth(100);
            level.Play(2);
            GoldCow gold = level.Sprites("Cow").OfType<GoldCow>().Single();
            Assert.Contains(level.Sprites("Splash"), s => s.Graphic.Name == "textures/UI/Golden_Cow_txt");

            level.Play();
            Hover(level, gold, 200);
            // The catch isn't instant: no end screen right after the trigger, and up to 100
            // updates are allowed for it to appear.
            level.Play(Level.Trigger());
            Assert.Empty(game.Screens().OfType<EndGameScreen>());
            for (int i = 0; i < 100 && !game.Screens().OfType<EndGameScreen>().Any(); i++)
                level.Play();

            // The win counts one golden cow and shows the victory background and message.
            Assert.Equal(1, level.Player().GoldCows);
            Assert.Equal("Victory", game.Top<BackgroundScreen>().Field<string>("texture"));
            Assert.StartsWith("YOU WIN!", game.Top<EndGameScreen>().Field<string>("message"));
        });
    }

    [Fact]
    public void PauseResumesShowsItsPopupsAndQuitsToTheMainMenuOnlyWhenConfirmed()
    {
        GameHost.Run(game =>
        {
            GameplayScreen level = Level.Start(game);
            // Escape pauses as Start does; Enter on the first entry resumes, so pause starts
            // exiting.
            level.HandleInput(GameHost.Keys(Keys.Escape));
            PauseMenuScreen pause = game.Top<PauseMenuScreen>();
            pause.HandleInput(GameHost.Keys(Keys.Enter));
            Assert.True(pause.IsExiting);

            level.Play(Press(Buttons.Start));
            pause = game.Top<PauseMenuScreen>();
            // The second entry shows the controls in a message box.
            pause.HandleInput(GameHost.Keys(Keys.Down));
            pause.HandleInput(GameHost.Keys(Keys.Enter));
            Assert.Contains("Right Trigger - Use selected weapon", game.Top<MessageBoxScreen>().Field<string>("message"));

            // Two ups from the second entry wrap to the last, which asks to confirm quitting.
            pause.HandleInput(GameHost.Keys(Keys.Up));
            pause.HandleInput(GameHost.Keys(Keys.Up));
            pause.HandleInput(GameHost.Keys(Keys.Enter));
            MessageBoxScreen confirm = game.Top<MessageBoxScreen>();
            // Escape declines, so the level stays.
            confirm.HandleInput(GameHost.Keys(Keys.Escape));
            Assert.Contains(level, game.Screens());

            pause.HandleInput(GameHost.Keys(Keys.Enter));
            // Confirming leaves only the background and main menu, as at start.
            game.Top<MessageBoxScreen>().HandleInput(GameHost.Keys(Keys.Enter));
            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) },
                         game.Screens().Select(s => s.GetType()));
        });
    }
}
