/*
 * Plays the example game through its scene and checks one job per test, driving time with
 * Engine.Run, Engine.Frame and Engine.Hold and clicking controls by name. The constructor clears
 * saved preferences, seeds the random generator and loads a fresh scene, so each test starts from
 * the main menu with nothing banked. The helper members read the scene: shown state, label text,
 * playing clips, and the rocket's place, tilt and controller. Dispose then fails any test during
 * which a logged line mentions an exception, even if its asserts all passed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test a job of shared/JOBS.md, each playing the example's scene with the host's input. The
/// engine's state is shared, so these run one after another.
/// </summary>
public class JobTests : IDisposable
{
    readonly Scene scene;

    public JobTests()
    {
        // Earlier tests bank coins, buy skins and set high scores; clearing them first keeps
        // expected values such as a bank of 2 after one crash exact.
        PlayerPrefs.DeleteAll();
        // A fixed seed keeps spawns in the same order, which the timed coin counts and spawn
        // checks depend on.
        UnityEngine.Random.InitState(3);
        scene = Scene.Load();
    }

    /// <summary>
    /// Runs after each test, so an error the game only logs still fails that test.
    /// </summary>
    public void Dispose() => Assert.DoesNotContain(Engine.Log, line => line.Contains("Exception"));

    /// <summary>
    /// Fails with the control's name when the scene reports the click was not taken, for example a
    /// button on a hidden panel.
    /// </summary>
    void Click(string name) => Assert.True(scene.Click(name), name + " is not shown");

    /// <summary>
    /// activeInHierarchy is false when any parent is inactive, so a child of a hidden panel counts
    /// as not shown.
    /// </summary>
    bool Shown(string name) => scene[name].activeInHierarchy;

    string Text(string name) => scene[name].GetComponent<Text>().text;

    /// <summary>
    /// True when any audio source in the scene is playing a clip of that name; which source holds
    /// it does not matter.
    /// </summary>
    bool Playing(string clip) => Object.FindObjectsOfType<AudioSource>().Any(source => source.isPlaying && source.clip.name == clip);

    Transform Rocket => scene["Player"].transform;

    /// <summary>
    /// Tilt in degrees, 0 when pointing straight up and positive when leaning left; an up vector of
    /// (-0.5, 0.866) gives atan2(0.5, 0.866), about 30.
    /// </summary>
    float Angle => MathF.Atan2(-Rocket.up.x, Rocket.up.y) * 180 / MathF.PI;

    PlayerController Controller => scene["Player"].GetComponent<PlayerController>();

    /// <summary>
    /// Play, then the intro (2 s) and the countdown (1.8 s): the rocket has just started to climb.
    /// </summary>
    void Fly()
    {
        Click("Play");
        Engine.Run(3.8f);
    }

    void CrashIntoTheLeftWall()
    {
        // Holds the left arrow for 0.6 s to steer into the wall, then waits 1.1 s for the
        // game-over screen to follow the crash.
        Engine.Hold(KeyCode.LeftArrow, null, 0.6f);
        Engine.Run(1.1f);
        Assert.True(Shown("GameOver"));
    }

    /// <summary>
    /// A copy of a scene object, placed in the rocket's path.
    /// </summary>
    GameObject PlaceAhead(string name, float distance = 2)
    {
        // The copy leaves the original in its place; the offset has z 0, so the copy keeps the
        // rocket's depth.
        GameObject copy = Object.Instantiate(scene[name]);
        copy.transform.position = Rocket.position + new Vector3(0, distance);
        return copy;
    }

    [Fact]
    public void Launch_ShowsTheMainMenuAndHoldsTheGameWithTheAudioLibraryLoaded()
    {
        // At launch time is stopped, so a second of Engine.Run must leave the rocket at its start
        // height.
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("HUD"));
        Assert.Equal(0, Time.timeScale);
        Engine.Run(1);
        Assert.Equal(-40.9f, Rocket.position.y);
        AudioLibrary library = AudioManager.pInstance._audioLibrary;
        // Checks the library maps both ways, from sound to clip and from clip back to sound.
        Assert.Equal("CoinPickup", library.GetAudioClip(Sounds.COINPICKUP).name);
        Assert.Equal(Sounds.GEMPICKUP, library.GetSound(library.GetAudioClip(Sounds.GEMPICKUP)));
        Click("ShopButton");
        Assert.True(Playing("Button01"));
    }

    [Fact]
    public void Play_AppliesTypedNumbers_ShowsTheIntroAndCountdown_ThenThrusts()
    {
        scene["ThrustInput"].GetComponent<InputField>().text = "600";
        // "fast" does not parse, and the check below expects an angular velocity of 90, while the
        // two numbers are taken as typed.
        scene["AngularVelocityInput"].GetComponent<InputField>().text = "fast";
        scene["AngularDragInput"].GetComponent<InputField>().text = "2.5";
        Click("Play");
        Assert.False(Shown("MainMenu"));
        Assert.True(Shown("HUD") && Shown("Intro"));
        Assert.Equal((600f, 90f, 2.5f), (Controller.ThrustMultiplier, Controller.AngularVelocity, Controller.AngularDrag));
        Engine.Run(2);
        Assert.False(Shown("Intro"));
        Assert.True(Shown("Countdown") && Playing("GameMusic"));
        // After the 2 s intro the rocket has still not moved; it climbs only once the countdown
        // ends.
        Assert.Equal(-40.9f, Rocket.position.y);
        Engine.Run(1.9f);
        Assert.False(Shown("Countdown"));
        Assert.True(Playing("RocketExhaustLoop"));
        Assert.True(Rocket.position.y > -40);
    }

    [Fact]
    public void Steering_ArrowKeysAndTouchZonesTurnTheRocket()
    {
        Fly();
        Engine.Hold(KeyCode.LeftArrow, null, 0.2f);
        Assert.True(Angle > 5);
        // Right is held twice as long as the left turn so the rocket swings past upright to the
        // other side.
        Engine.Hold(KeyCode.RightArrow, null, 0.4f);
        Assert.True(Angle < -5);
        // A touch at x 100 is a left turn and one at x 980 a right turn, matching the arrow keys.
        Engine.Hold(null, new Vector3(100, 960), 0.4f);
        Assert.True(Angle > 5);
        Engine.Hold(null, new Vector3(980, 960), 0.4f);
        Assert.True(Angle < -5);
        Assert.False(Shown("GameOver"));
    }

    [Fact]
    public void EndlessLevel_SegmentsAreStitchedAbove_ObjectsSpawnAndGo_EnemiesMoveByKind()
    {
        Fly();
        Engine.Run(3);
        // After 6.8 s of flight at least one pooled segment has been stitched in at height 20.
        Assert.Contains(new[] { "Pool1", "Pool2", "Pool3" }, name => scene[name].activeSelf && scene[name].transform.position.y == 20);

        GeneratorScript generator = scene["Main Camera"].GetComponent<GeneratorScript>();
        while (generator.objects.Count == 0)
        {
            Engine.Frame();
        }
        GameObject spawned = generator.objects[0];
        // The generator places new objects at least 5 units above the rocket.
        Assert.True(spawned.transform.position.y > Rocket.position.y + 5);
        while (Rocket.position.y < spawned.transform.position.y + 6)
        {
            Engine.Frame();
        }
        // One extra frame so the object the rocket left 6 units behind is destroyed and dropped
        // from the list before the checks.
        Engine.Frame();
        Assert.True(spawned == null);
        Assert.DoesNotContain(spawned, generator.objects);

        GameObject[] enemies = new[] { "Bird", "Spike", "EnemyRocket", "Kite" }.Select(name => Object.Instantiate(scene[name])).ToArray();
        Vector3[] before = enemies.Select(enemy => enemy.transform.position).ToArray();
        Engine.Run(0.5f);
        // Each kind moves its own way: the bird goes left, the spike turns, the enemy rocket
        // rises, and the kite rises while drifting sideways.
        Assert.True(enemies[0].transform.position.x < before[0].x);
        Assert.NotEqual(Quaternion.identity, enemies[1].transform.rotation);
        Assert.True(enemies[2].transform.position.y > before[2].y);
        Assert.True(enemies[3].transform.position.y > before[3].y && enemies[3].transform.position.x != before[3].x);

        // Each pooled segment comes into use in time, the last one too.
        ObjectStitcher stitcher = scene["Level"].GetComponent<ObjectStitcher>();
        // Ten swaps cycle through all three pooled segments more than once.
        for (int swap = 0; swap < 10; swap++)
        {
            stitcher.SwapObject();
        }
        Assert.All(new[] { "Pool1", "Pool2", "Pool3" }, name => Assert.True(scene[name].activeSelf));
    }

    [Fact]
    public void CoinsAndGem_AddToTheRunsTotal_CoinsComeBackAtTheirPlace()
    {
        // Taken before the run, to check the coin later reappears exactly where it started.
        Vector3 coinPlace = scene["Coin1"].transform.position;
        Fly();
        Engine.Run(0.45f);
        Assert.Equal("1", Text("Coins"));
        // A collected coin is hidden through its renderer rather than removed, so it can come
        // back.
        Assert.False(scene["Coin1"].GetComponent<SpriteRenderer>().enabled);
        Assert.True(Playing("CoinPickup"));
        Engine.Run(0.8f);
        // The coin count goes from 1 to 12 in 0.8 s, which includes the gem pickup.
        Assert.Equal("12", Text("Coins"));
        Assert.True(Playing("GemPickup"));
        Engine.Run(2.5f);
        Assert.True(scene["Coin1"].GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(coinPlace, scene["Coin1"].transform.position);
    }

    [Fact]
    public void PowerUps_RaiseTheCoinValue_PullCoins_MakeInvincible_ForFiveSeconds()
    {
        Fly();
        // The power-up pickups along the start of the level raise what each coin adds, giving 15
        // and then 21.
        Engine.Run(1.8f);
        Assert.Equal("15", Text("Coins"));
        Engine.Run(0.6f);
        Assert.Equal("21", Text("Coins"));
        Engine.Run(0.5f);
        Assert.True(Shown("ShieldFx") && Playing("ShieldActiveLoop"));
        // A brick hit while the shield runs must not end the run, as the check below confirms.
        PlaceAhead("Brick");
        Engine.Run(0.7f);
        Assert.True(Shown("SpeedBoostFx") && Playing("SpeedBoostActiveLoop"));
        // Under speed boost the thrust goes from the base 500 to 1000.
        Assert.Equal(1000, Controller.ThrustMultiplier);
        Vector3 coinPlace = scene["Coin5"].transform.position;
        Engine.Run(0.5f);
        Assert.True(Shown("MagnetFx") && Playing("MagnetActiveLoop"));
        Assert.Equal("27", Text("Coins"));
        // The magnet pulls coins out of their places toward the rocket.
        Assert.NotEqual(coinPlace, scene["Coin5"].transform.position);
        Assert.False(Shown("GameOver"));

        // A second boost taken meanwhile; while only one of shield and boost still runs, the rocket
        // stays invincible.
        PlaceAhead("SpeedBoost");
        Engine.Run(0.2f);
        // Waits frame by frame until the shield runs out, leaving only the boost active.
        while (Shown("ShieldFx"))
        {
            Engine.Frame();
        }
        // The brick at 2 units is reached before the shield at 3, so the rocket hits it with only
        // the boost running.
        PlaceAhead("Brick");
        PlaceAhead("Shield", 3);
        Engine.Run(0.3f);
        Assert.True(Shown("ShieldFx"));
        // Now only the newly taken shield is left; the brick below must still not explode the
        // rocket.
        while (Shown("SpeedBoostFx"))
        {
            Engine.Frame();
        }
        PlaceAhead("Brick");
        Engine.Run(0.3f);
        Assert.False(Shown("ExplosionGreen"));

        // x2 and x3 have ended: a coin is worth 1 again.
        int coins = int.Parse(Text("Coins"));
        PlaceAhead("Coin1");
        Engine.Run(0.3f);
        Assert.Equal(coins + 1, int.Parse(Text("Coins")));

        // Five more seconds outlast every effect, so all visuals and loops are off and thrust is
        // back at 500.
        Engine.Run(5);
        Assert.False(Shown("ShieldFx") || Shown("SpeedBoostFx") || Shown("MagnetFx"));
        Assert.False(Playing("ShieldActiveLoop") || Playing("SpeedBoostActiveLoop") || Playing("MagnetActiveLoop"));
        Assert.Equal(500, Controller.ThrustMultiplier);
    }

    [Fact]
    public void Crash_ExplodesTheRocket_BanksTheCoins_ShowsTheGameOverScreen()
    {
        // The explosion shown depends on the active skin, so yellow gives ExplosionYellow.
        DataContainer.Instance.ActivePlayerSkin = PlayerSkin.YELLOW;
        Fly();
        Engine.Run(0.4f);
        Engine.Hold(KeyCode.LeftArrow, null, 0.6f);
        Assert.True(Shown("ExplosionYellow") && Playing("RocketExplosion01"));
        Assert.False(Shown("HUD") || Playing("RocketExhaustLoop") || scene["Player"].GetComponent<SpriteRenderer>().enabled);
        // Coins are banked at the moment of the crash, before the game-over screen.
        Assert.Equal(2, DataContainer.Instance.CoinsBank);
        Engine.Run(1.1f);
        Assert.True(Shown("GameOver") && Shown("NewScore") && Shown("NewHighScore"));
        Assert.Equal(("2", "2"), (Text("Score"), Text("HighScore")));
        // Each finished run raises the ad count by one.
        Assert.Equal(1, DataContainer.Instance.AdCount);

        // A run below the high score shows no NEW badge.
        Click("Restart");
        Assert.False(Shown("ExplosionYellow"));
        // A restart skips the intro; only the 1.8 s countdown runs before the rocket climbs.
        Engine.Run(1.8f);
        CrashIntoTheLeftWall();
        Assert.Equal(("1", "2"), (Text("Score"), Text("HighScore")));
        Assert.False(Shown("NewScore") || Shown("NewHighScore"));
        // The second run adds 1 to the bank, giving 3, and the ad count becomes 2.
        Assert.Equal((3, 2), (DataContainer.Instance.CoinsBank, DataContainer.Instance.AdCount));

        // An enemy hit is a crash too, and the enemy shows its hit.
        Click("Restart");
        Engine.Run(1.8f);
        GameObject bird = PlaceAhead("Bird", 1.5f);
        Engine.Run(0.3f);
        Assert.True(Shown("ExplosionYellow"));
        // The enemy hides its sprite and turns on its ParticleFx child when hit.
        Assert.False(bird.GetComponent<SpriteRenderer>().enabled);
        Assert.True(bird.transform.Find("ParticleFx").gameObject.activeSelf);
    }

    [Fact]
    public void PauseAndResume_FreezeTheGameAndSounds_ThenGoOnWithoutTheIntro()
    {
        Fly();
        Engine.Run(0.5f);
        Click("Pause");
        Vector3 place = Rocket.position;
        Engine.Run(1);
        Assert.True(Shown("PauseMenu"));
        Assert.False(Shown("HUD") || Playing("GameMusic") || Playing("RocketExhaustLoop"));
        // While paused, time is frozen, so a second of Engine.Run leaves the rocket in place.
        Assert.Equal(place, Rocket.position);
        Click("Resume");
        Assert.True(Shown("HUD") && Playing("GameMusic") && Playing("RocketExhaustLoop"));
        Assert.False(Shown("Intro"));
        Engine.Run(0.5f);
        Assert.True(Rocket.position.y > place.y);
    }

    [Fact]
    public void Restart_StartsANewRunFromTheStartWithTheLevelReset()
    {
        Fly();
        Engine.Run(2.2f);
        CrashIntoTheLeftWall();
        Assert.Contains(new[] { "Pool1", "Pool2", "Pool3" }, name => scene[name].transform.position.y == 20);
        Click("Restart");
        Assert.True(Shown("HUD") && Playing("GameMusic"));
        Assert.False(Shown("GameOver"));
        // Position and tilt are back to the start values, upright at depth 2.
        Assert.Equal((new Vector3(0, -40.9f, 2), 0f), (Rocket.position, Angle));
        // The three segments are restacked at -40, -20 and 0, and the pooled ones moved aside to x
        // -94.9.
        Assert.Equal((-40f, -20f, 0f), (scene["Segment1"].transform.position.y, scene["Segment2"].transform.position.y, scene["Segment3"].transform.position.y));
        Assert.All(new[] { "Pool1", "Pool2", "Pool3" }, name => Assert.Equal(-94.9f, scene[name].transform.position.x));
        Assert.Equal("0", Text("Coins"));
        Engine.Run(1.9f);
        Assert.True(Rocket.position.y > -40 && Playing("RocketExhaustLoop"));
        // The crashed run's x2 and x3 end with it; the new run flies at the first run's thrust.
        Assert.Equal(500, Controller.ThrustMultiplier);
        Engine.Run(0.35f);
        Assert.Equal("1", Text("Coins"));
    }

    [Fact]
    public void Home_GoesBackToTheMainMenuWithRocketLevelAndSoundsReset()
    {
        Fly();
        Engine.Run(3);
        Click("Pause");
        Click("PauseHome");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("PauseMenu"));
        // Back in the menu, time is stopped again.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new Vector3(0, -40.9f, 2), Rocket.position);
        Assert.Equal(-40, scene["Segment1"].transform.position.y);
        // A source with a clip converts to true, so this asserts every channel has been cleared.
        Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), source => source.clip);

        // The left run's x2 and x3 end with it: the next run counts as a first one.
        Click("Play");
        Engine.Run(4.2f);
        // The count matches what a first run reaches, so no coin values carry over from the left
        // run.
        Assert.Equal("21", Text("Coins"));
    }

    [Fact]
    public void Shop_BuysWithBankedCoinsOnly_SelectsABoughtSkin()
    {
        // 6000 is enough for yellow at 5000 but not for red at 10000.
        DataContainer.Instance.CoinsBank = 6000;
        Click("ShopButton");
        Assert.Equal(("6000", "SELECTED", "5000", "10000"), (Text("ShopCoins"), Text("BuyGreen"), Text("BuyYellow"), Text("BuyRed")));
        Click("BuyRed");
        Assert.True(Shown("MessageBox"));
        // A failed purchase shows a message and leaves coins and price unchanged.
        Assert.Equal(("6000", "10000"), (Text("ShopCoins"), Text("BuyRed")));
        Click("MessageOk");
        Assert.False(Shown("MessageBox"));
        Click("BuyYellow");
        Assert.Equal(("1000", "SELECT"), (Text("ShopCoins"), Text("BuyYellow")));
        // Buying does not select: the rocket stays green until yellow is clicked again.
        Assert.Equal("RocketGreen", scene["Player"].GetComponent<SpriteRenderer>().sprite.name);
        Click("BuyYellow");
        Assert.Equal(("SELECT", "SELECTED", "10000"), (Text("BuyGreen"), Text("BuyYellow"), Text("BuyRed")));
        Assert.Equal("RocketYellow", scene["Player"].GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void Leaderboard_ShowsTheBestScoreReported()
    {
        Fly();
        Engine.Run(0.4f);
        CrashIntoTheLeftWall();
        Click("GameOverHome");
        Click("LeaderBoard");
        Assert.Contains("Leaderboard " + GPGSIds.leaderboard_diwalirocketdash_leaderboard + ": best score 2", Engine.Log);
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void Facebook_OpensItsMenus_WhoseButtonsLogAndHandleTheAnswers()
    {
        Click("Facebook");
        Assert.True(Shown("FacebookPanel"));
        Assert.False(Shown("MainMenu"));
        Click("Log FB App Event");
        Assert.Contains(Engine.Log, line => line.Contains(Facebook.Unity.AppEventName.UnlockedAchievement) && line.Contains("Clicked 'Log AppEvent' button"));
        Assert.Contains(Engine.Log, line => line.EndsWith("analytics/" + Facebook.Unity.FB.AppId));
        Click("Get App Link");
        Click("Fetch Deferred App Link");
        Click("Refresh Access Token");
        Assert.Equal(new[] { "Success Response: No app link", "Success Response: No deferred app link", "Error Response: No user is logged in" }, Engine.Log.TakeLast(3));
    }

    [Fact]
    public void SavedProgress_SurvivesARestartOfTheProgram()
    {
        DataContainer.Instance.CoinsBank = 5000;
        Click("ShopButton");
        Click("BuyYellow");
        Click("BuyYellow");
        Click("ShopBack");
        Fly();
        Engine.Run(0.4f);
        CrashIntoTheLeftWall();

        // Starts the program as its own process and feeds it a script through standard input, so
        // the saved state must come from disk.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "Example.dll") { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory };
        using Process program = Process.Start(start);
        program.StandardInput.Write("click ShopButton\nclick ShopBack\nclick Play\nwait 3.8\nhold left 0.6\nwait 1.1\n");
        // Closing input marks the end of the script so the program can finish.
        program.StandardInput.Close();
        // Reads all output before waiting for exit, so a full output pipe cannot block the child
        // while this waits.
        string output = program.StandardOutput.ReadToEnd();
        program.WaitForExit();
        // The first run banked 2 after yellow cost all 5000, and the new run's score of 1 stays
        // below the saved high score of 2.
        Assert.Contains("ShopCoins \"2\", BuyGreen \"SELECT\", BuyYellow \"SELECTED\", BuyRed \"10000\"", output);
        Assert.Contains("skin RocketYellow", output);
        Assert.Contains("Score \"1\", HighScore \"2\"", output);
        // The second process finished another run, so the saved ad count is 2.
        Assert.Contains("KeyAdCount=2", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt")));
    }

    [Fact]
    public void AudioChannels_ASoundHoldsOneChannelUntilStopped()
    {
        AudioPlayer audio = GameEnties._gameEnties._AudioPlayer;
        AudioSource[] channels = Object.FindObjectsOfType<AudioSource>();
        // Counts channels whose current clip has the given name, whether playing or paused.
        Func<string, int> holding = clip => channels.Count(channel => channel.clip && channel.clip.name == clip);
        audio.PlaySound(Sounds.COINPICKUP);
        // Playing the same sound twice must still hold only one channel.
        audio.PlaySound(Sounds.COINPICKUP);
        audio.PlaySound(Sounds.GAME_MUSIC, true);
        Assert.Equal((1, 1), (holding("CoinPickup"), holding("GameMusic")));
        Assert.True(Playing("CoinPickup") && Playing("GameMusic"));
        audio.PauseSound(Sounds.GAME_MUSIC);
        Assert.False(Playing("GameMusic"));
        // A paused sound still counts as playing for the player, since it keeps its channel.
        Assert.True(audio.IsplayingSound(Sounds.GAME_MUSIC));
        audio.StopSound(Sounds.COINPICKUP);
        // Stopping frees the channel by clearing its clip.
        Assert.Equal(0, holding("CoinPickup"));
        audio.PlaySound(Sounds.COINPICKUP);
        audio.PauseAllsounds();
        Assert.False(Playing("CoinPickup") || Playing("GameMusic"));
        // Resuming all brings back both the replayed coin sound and the paused music.
        audio.PLayAllSounds();
        Assert.True(Playing("CoinPickup") && Playing("GameMusic"));
        audio.StopAllsounds();
        Assert.DoesNotContain(channels, channel => channel.clip);
    }
}
