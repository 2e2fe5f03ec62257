/*
 * Drives the game through Program.Run as a player would, then checks the outcome through
 * Program.Find, the scene name in Engine, the scripts' static fields and PlayerPrefs. Console
 * output is captured for each test, so printed lines such as opened links and banner calls can be
 * asserted. Helper methods bundle the runs most tests repeat: reaching a level, reaching free
 * drive and crossing a signal. Parallel runs are turned off because the host, the engine,
 * PlayerPrefs and the scripts' static fields are shared between tests.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example host, one test for each job the game offers, then the rules
/// the jobs rest on. Each test starts from cleared PlayerPrefs and a fresh load of the first scene.
/// </summary>
public class GameTests
{
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        Console.SetOut(log);
        // SetOut comes before Start so the first scene's name, printed on load, already lands in
        // this test's log. DeleteAll comes before Start so the first scene loads with no saved
        // keys.
        PlayerPrefs.DeleteAll();
        Program.Start();
    }

    /// <summary>
    /// Run's result is dropped, so commands after a quit still run.
    /// </summary>
    static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Program.Run(command);
    }

    /// <summary>
    /// A missing object counts as off.
    /// </summary>
    static bool On(string name) => Program.Find(name)?.activeInHierarchy == true;
    static string Scene => Engine.scenes[Engine.scene];
    /// <summary>
    /// Throws when the scene has no checkpoint object, since Find then gives null.
    /// </summary>
    static string Label => Program.Find("checkpoint").GetComponent<Text>().text;
    static Vector3 At(string name) => Program.Find(name).transform.position;
    static bool Frozen => Program.Find("player").GetComponent<Rigidbody>().isKinematic;
    /// <summary>
    /// Writes the key of the level before, then reloads the menu so the key is read. Unlock(5)
    /// writes l4, which by EachLevelKeyUnlocksOnlyTheNextLevel opens level 5.
    /// </summary>
    static void Unlock(int level)
    {
        PlayerPrefs.SetInt("l" + (level - 1), 1);
        Program.Start();
    }

    /// <summary>
    /// The 4 seconds outlast the 3-second delay between the character pick and the scene load.
    /// </summary>
    static void Parking(int level) => Do("click parkingfunction", "click level" + level, "click malefunction", "wait 4");
    static void FreeDrive() => Do("click freedrive", "click malefunction", "wait 4");
    /// <summary>
    /// The last 2.6 s is 156 frames.
    /// </summary>
    static void Cross(string colour) =>
        Do("enter signalplace", "enter " + colour, "exit " + colour, "exit signalplace", "wait 2.6");

    [Fact]
    public void MainMenuPanelsSwapAndLoadCarSelection()
    {
        Do("click setting");
        Assert.True(On("settingpanel") && !On("menupanel"));
        Do("click back", "click exit");
        Assert.True(On("exitpanel") && !On("settingpanel") && !On("menupanel"));
        Do("click no", "click freedrive", "click charback");
        Assert.True(On("menupanel") && !On("exitpanel") && On("modepanel") && !On("charpanel"));
        Do("click parkingfunction", "click lvlback");
        Assert.True(On("modepanel") && !On("levelspanel"));
        foreach (var button in new[] { "play", "car", "modeback" })
        {
            Do("click " + button);
            Assert.Equal("carselection", Scene);
            Do("click back");
        }
        // The yes button is expected to end in Application.Quit, which clears Program's running
        // flag, so Run returns false.
        Assert.False(Program.Run("click yes"));
    }

    [Fact]
    public void MainMenuReturnsToModePanelAfterSelectAndLevelPanelAfterNext()
    {
        Do("click play", "click select");
        Assert.True(On("modepanel") && !On("menupanel") && !Car.modepanelactive);
        Parking(1);
        Do("hit boundery", "wait 3.1", "click next");
        Assert.True(On("levelpanel") && !On("menupanel") && !failcomplete.lvlpanel);
    }

    [Fact]
    public void ToggleMusicSwitchesVolumeAndIcons()
    {
        // AudioListener.volume is static and outlives a test, so it is reset before it is toggled.
        AudioListener.volume = 1;
        Do("click ToggleMusic");
        Assert.True(AudioListener.volume == 0 && On("mute") && !On("sound"));
        Do("click ToggleMusic");
        Assert.True(AudioListener.volume == 1 && On("sound") && !On("mute"));
    }

    [Fact]
    public void SteeringChoiceSetsSettingsAndOneIndicator()
    {
        var settings = RCC_Settings.Instance;
        Do("click tilt");
        Assert.True(settings.useAccelerometerForSteering && !settings.useSteeringWheelForSteering);
        Assert.True(On("tiltimg") && !On("btn") && !On("ster"));
        Do("click steering");
        Assert.True(!settings.useAccelerometerForSteering && settings.useSteeringWheelForSteering);
        Assert.True(On("ster") && !On("tiltimg"));
        Do("click uibtn");
        Assert.True(!settings.useAccelerometerForSteering && !settings.useSteeringWheelForSteering && On("btn"));
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        var links = new[] { "rate", "rategangsterAd", "rateusSpyAd", "ratezombieAd", "ratefighterjetAd", "Moreus", "privacypolicy" };
        foreach (var link in links)
            Do("click " + link);
        // Counts distinct lines, so each link must open its own address.
        var opened = log.ToString().Split('\n').Where(l => l.StartsWith("open http")).Distinct();
        Assert.Equal(links.Length, opened.Count());
    }

    [Fact]
    public void ModeChoiceOpensItsPanelAndStartClearsIt()
    {
        Do("click freedrive");
        Assert.True(modeselection.free && On("charpanel") && !On("modepanel"));
        Do("click play", "click back");
        Assert.False(modeselection.free || modeselection.parking);
        Do("click parkingfunction");
        Assert.True(modeselection.parking && On("levelspanel"));
    }

    [Fact]
    public void EachLevelKeyUnlocksOnlyTheNextLevel()
    {
        // With only key ln set, only lock n+1 may be hidden. For n = 4, lock5 is off while lock2
        // to lock4 and lock6 to lock20 stay on, so keys do not unlock lower levels.
        for (var n = 1; n <= 19; n++)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("l" + n, 1);
            Program.Start();
            for (var locked = 2; locked <= 20; locked++)
                Assert.Equal(locked != n + 1, On("lock" + locked));
        }
    }

    [Fact]
    public void LevelPickOpensCharacterPanelAndPagesStopAtTheEnds()
    {
        Unlock(5);
        // Unlock(5) leaves lock7 shown, so Program refuses the level7 tap and nothing changes.
        Do("click parkingfunction", "click level7");
        Assert.True(!levelselection.lvl7 && !On("charpanel") && On("levelspanel"));
        Do("click level5");
        Assert.True(levelselection.lvl5 && On("charpanel") && !On("levelspanel"));
        // Four taps from p1 end on p4, so paging stops at the last page.
        Do("click next", "click next", "click next", "click next");
        Assert.True(On("p4") && !On("p3") && !On("p1"));
        Do("click previous", "click previous", "click previous", "click previous");
        Assert.True(On("p1") && !On("p2") && !On("p4"));
    }

    [Fact]
    public void CharacterPickLoadsTheModesRunThreeSecondsLater()
    {
        Do("click freedrive", "click femalefunction");
        Assert.True(On("loading") && characterselection.female && !characterselection.male);
        // 2.9 s is 174 frames, short of the 180 that make 3 s. The extra 0.2 s brings the total to
        // 186 frames.
        Do("wait 2.9");
        Assert.Equal("mainmenu", Scene);
        Do("wait 0.2");
        Assert.Equal("gameplayfreedrive", Scene);
    }

    [Fact]
    public void CharacterPickWithNoModeLoadsNothing()
    {
        Do("click malefunction", "wait 4");
        Assert.Equal("mainmenu", Scene);
    }

    [Fact]
    public void CarBrowseShowsLocksByUnlockKeysAndTurntableTurns()
    {
        // Judging by the asserts, the lock shown on a car has a number one below it: cl1 sits on
        // car2, and key u2 hides cl2 on car3.
        PlayerPrefs.SetInt("u2", 1);
        Do("click play", "click next");
        Assert.True(On("car2") && On("cl1") && !On("selectbtn") && On("prebtn"));
        Do("click next");
        Assert.True(On("car3") && !On("cl2") && On("selectbtn"));
        Do("click next", "click next");
        Assert.True(On("car4") && On("cl3") && !On("selectbtn") && !On("nxtbtn"));
        Do("click previous", "click previous", "click previous");
        Assert.True(On("car1") && !On("prebtn") && On("selectbtn") && !On("cl1"));
        var before = Program.Find("carselectionrotation").transform.localEulerAngles.y;
        Do("wait 1");
        // The turntable is expected to turn by −50 degrees over 60 frames, compared to one decimal
        // place.
        Assert.Equal(-50, Program.Find("carselectionrotation").transform.localEulerAngles.y - before, 1);
    }

    [Fact]
    public void CarSelectFlagsTheShownCarAndBackReturnsToMenu()
    {
        // The first select hits a locked car2 and changes nothing. After u1 is set, moving away
        // and back refreshes the locks, so the second select flags c2 and loads the menu.
        Do("click play", "click next", "click select");
        Assert.True(Scene == "carselection" && On("car2") && !Car.c2);
        PlayerPrefs.SetInt("u1", 1);
        Do("click previous", "click next", "click select");
        Assert.True(Car.c2 && !Car.c1 && !Car.c3 && !Car.c4);
        Assert.Equal("mainmenu", Scene);
        Do("click play", "click back");
        Assert.True(Scene == "mainmenu" && On("menupanel"));
    }

    [Fact]
    public void CarUnlockSpendsHighscoreDownToZeroAndRefusesShortBalance()
    {
        // From 4000, the first unlock leaves 2500, so it costs 1500. The second takes the
        // remaining 2500 to 0. The third is refused at 0 and shows the cash panel.
        PlayerPrefs.SetFloat("highscore", 4000);
        Do("click play", "click next", "click carunlock1");
        Assert.True(PlayerPrefs.GetInt("u1") == 1 && !On("cl1") && On("selectbtn"));
        Assert.Equal("2500", Program.Find("highscoretext").GetComponent<Text>().text);
        Do("click next", "click carunlock2");
        Assert.True(PlayerPrefs.GetInt("u2") == 1 && PlayerPrefs.GetFloat("highscore") == 0);
        Do("click next", "click carunlock3");
        Assert.True(PlayerPrefs.GetInt("u3") == 0 && PlayerPrefs.GetFloat("highscore") == 0);
        Assert.True(On("cashfailpanel") && On("cl3"));
        Do("click cashpanelok");
        Assert.False(On("cashfailpanel"));
    }

    [Fact]
    public void ShopBuyAndAdPanelsOpenAndClose()
    {
        Do("click play", "click buycar1", "click buycar2", "click buycar3");
        Assert.True(On("buypanel1") && On("buypanel2") && On("buypanel3"));
        Do("click Buypanel1ok", "click ShopPanel");
        Assert.True(!On("buypanel1") && !On("buypanel2") && !On("buypanel3") && On("shoppanel"));
        Do("click ShopPanelOK", "click ADPanel");
        Assert.True(!On("shoppanel") && On("adpanel"));
        Do("click ADPanelOK");
        Assert.False(On("adpanel"));
    }

    [Fact]
    public void RewardedAdFailsWithNoAdNetwork()
    {
        Do("click play", "click ADPanel", "click ShowRewardedAd");
        // The ad call raises AdsManager.adfail; the test expects the bad-network panel to be shown
        // and the flag to be cleared again.
        Assert.True(On("badnetpanel") && !On("adpanel") && !AdsManager.adfail);
        Do("click badnetpanelok", "click ok", "wait 0.5");
        Assert.False(On("badnetpanel") || On("vedioNotAvailablePanel"));
        Do("click WatchVideo", "wait 0.5");
        Assert.True(On("vedioNotAvailablePanel"));
        Do("click ok", "wait 0.5");
        Assert.False(On("vedioNotAvailablePanel"));
    }

    [Fact]
    public void RunStartsWithChosenCharacterCarAndLevelPose()
    {
        // Level 3 has to be unlocked first, or Program refuses the level3 tap.
        Unlock(3);
        Do("click play", "click select", "click parkingfunction", "click level3", "click femalefunction", "wait 4");
        Assert.Equal("gameplayparking", Scene);
        Assert.True(On("cfemale") && !On("cmale") && On("car1") && !On("car2") && On("level3") && !On("level1"));
        Assert.Equal(new Vector3(1067.48f, 20.10708f, 1009.22f), At("player"));
        // The traffic spawner is expected to start at the player's position.
        Assert.Equal(At("player"), At("traficspawner"));
        Assert.Equal("0", Label);
    }

    [Fact]
    public void RunScoresYellowAndKeptLimitIntoLabelAndHighscore()
    {
        PlayerPrefs.SetFloat("highscore", 1000);
        Parking(1);
        Cross("yellow");
        // The yellow crossing and the stay under limit30 at 20 together give 250, added on top of
        // the stored 1000.
        Do("speed 20", "enter limit30", "exit limit30", "enter path");
        Assert.Equal("250", Label);
        Assert.Equal(1250, PlayerPrefs.GetFloat("highscore"));
        // The path zone is expected to be destroyed when the player enters it.
        Assert.Null(Program.Find("path"));
    }

    [Fact]
    public void CrossingScoresOneColourThenLocksOut()
    {
        Parking(1);
        // A single crossing through both red and yellow gives −150. The second crossing adds
        // nothing.
        Do("enter signalplace", "enter red", "enter yellow", "exit signalplace");
        Assert.Equal("-150", Label);
        Do("enter signalplace", "enter red", "exit signalplace");
        Assert.Equal("-150", Label);
    }

    [Fact]
    public void SpeedAtTheLimitEarnsNothingAndSpeedingCostsOnce()
    {
        Parking(1);
        Do("speed 50", "enter limit50", "wait 0.5", "exit limit50", "wait 1.6");
        Assert.Equal("0", Label);
        Do("speed 70", "enter limit65", "wait 1");
        Assert.Equal("-100", Label);
        // A penalised zone is retagged as "Untagged" followed by its name.
        Assert.Equal("Untaggedlimit65", Program.Find("limit65").tag);
    }

    [Fact]
    public void EachLeftZoneIsRetaggedFor10Point5Seconds()
    {
        foreach (var start in new Action[] { () => Parking(1), FreeDrive })
        {
            Program.Start();
            start();
            // From leaving limit50 to the end of this run is 120 + 1 + 1 + 498 = 620 frames, about
            // 10.33 s, so the zone is still retagged. The next 0.3 s makes 638 frames, about 10.63
            // s, past 10.5.
            Do("enter limit50", "exit limit50", "wait 2", "enter limit65", "exit limit65", "wait 8.3");
            Assert.Equal("Untaggedlimit50", Program.Find("limit50").tag);
            Do("wait 0.3");
            Assert.Equal("limit50", Program.Find("limit50").tag);
            Assert.Equal("Untaggedlimit65", Program.Find("limit65").tag);
        }
    }

    [Fact]
    public void FootpathChargesAgainAfterTenSecondsOnItAndAfterLeaving()
    {
        FreeDrive();
        // Entering costs 50 at once. After 9.5 s on the path nothing more is charged; by 10.1 s
        // the second 50 is charged.
        Do("enter footpath", "wait 9.5");
        Assert.Equal("-50", Label);
        Do("wait 0.6");
        Assert.Equal("-100", Label);
        Do("exit footpath", "wait 2.1", "enter footpath");
        Assert.Equal("-150", Label);
    }

    [Fact]
    public void FuelRefillStopsAtHundred()
    {
        Parking(1);
        // Ten seconds of draining, then a second in the refill zone, must not push health past
        // 100.
        Do("wait 10", "enter fuelfill", "wait 1");
        Assert.InRange(healthbar.health, 99.9f, 100f);
    }

    [Fact]
    public void BoundaryFreezesCarAndFailsThreeSecondsLater()
    {
        Parking(1);
        Do("hit boundery");
        Assert.True(Frozen && On("mirror"));
        Do("wait 2.9");
        Assert.Equal("gameplayparking", Scene);
        Do("wait 0.2");
        Assert.True(Scene == "failcomplete" && On("fail"));
    }

    [Fact]
    public void TrafficCrashCallsPoliceFinesOnceAndFails()
    {
        Parking(1);
        // The second hit, a second after the first, must not charge another fine.
        Do("hit TrafficCar", "wait 1", "hit TrafficCar", "wait 1.1");
        // The male police car is expected because Parking picks the male character.
        Assert.True(On("malepolicecar") && !On("femalepolicecar") && Frozen);
        Assert.True(Program.Find("TrafficCar").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("-500", Label);
        Do("wait 5");
        Assert.Equal("failcomplete", Scene);
    }

    [Fact]
    public void RunFailsAtMinus500AndNotAbove()
    {
        Parking(1);
        Cross("red");
        Cross("red");
        // Two red crossings and one speeding stay make −400, which is above the fail line, so no
        // alert is shown.
        Do("speed 70", "enter limit50", "exit limit50", "wait 3.5");
        Assert.True(Label == "-400" && Scene == "gameplayparking" && !On("pointsalert"));
        Do("enter limit30", "exit limit30");
        Assert.True(Label == "-500" && On("pointsalert"));
        Do("wait 3.1");
        Assert.Equal("failcomplete", Scene);
    }

    [Fact]
    public void ParkingWithNoRuleBrokenCompletesAndSavesOnlyThatLevel()
    {
        Unlock(7);
        Parking(7);
        Do("enter parking", "wait 0.1");
        Assert.True(Scene == "failcomplete" && On("complete"));
        // The saved keys come out sorted, so exactly l6 from Unlock and l7 from the completed
        // level are present.
        Assert.Equal(new[] { "l6", "l7" }, PlayerPrefs.saved.Keys);
        Do("click next");
        Assert.False(On("lock8"));
    }

    [Fact]
    public void ParkingAfterRuleBreakShowsAlertAndFails()
    {
        Parking(1);
        Cross("red");
        Do("enter parking", "wait 0.1");
        Assert.True(On("rulebreak") && Scene == "gameplayparking");
        Do("wait 3");
        Assert.True(Scene == "failcomplete" && On("fail") && PlayerPrefs.GetInt("l1") == 0);
    }

    [Fact]
    public void FreeDriveCompletesAt1000()
    {
        FreeDrive();
        // Seven yellow crossings are expected to reach the free-drive completion.
        for (var i = 0; i < 7; i++)
            Cross("yellow");
        Assert.True(Scene == "failcomplete" && On("complete1"));
    }

    [Fact]
    public void PauseResumeRestartAndHome()
    {
        Parking(1);
        Do("click pause");
        Assert.True(Time.timeScale == 0.01f && On("pausepanel"));
        Do("click resume");
        Assert.True(Time.timeScale == 1 && !On("pausepanel"));
        Cross("yellow");
        Do("click restart");
        Assert.True(Scene == "gameplayparking" && Label == "0");
        // The log is emptied so that the banner line has to come from the home tap.
        log.GetStringBuilder().Clear();
        Do("click home");
        Assert.Equal("Loading", Scene);
        Assert.Contains("banner shown", log.ToString());
    }

    [Fact]
    public void PauseStretchesAThreeSecondFailTo300Seconds()
    {
        Parking(1);
        // At time scale 0.01, each real second advances game time by 0.01 s, so the 3-second delay
        // takes 300 real seconds. After 290 the scene is unchanged; 10 more seconds end it.
        Do("hit boundery", "click pause", "wait 290");
        Assert.Equal("gameplayparking", Scene);
        Do("wait 10");
        Assert.Equal("failcomplete", Scene);
    }

    [Fact]
    public void FuelDrainsAndEmptyTankFreezesAndFailsFourSecondsLater()
    {
        FreeDrive();
        Do("wait 1");
        // The bar's fill is expected to track health/100 to two decimals.
        Assert.Equal(healthbar.health / 100, Program.Find("healthbar").GetComponent<Image>().fillAmount, 2);
        // After one second, health is expected to have lost between 1 and 3.
        Assert.InRange(healthbar.health, 97f, 99f);
        // With the first wait, 83 s drain the tank. The fail follows 4 s later: not after 2.5 s,
        // but after 4.
        Do("wait 82");
        Assert.True(On("fueltext") && Frozen && Scene == "gameplayfreedrive");
        Do("wait 2.5");
        Assert.Equal("gameplayfreedrive", Scene);
        Do("wait 1.5");
        Assert.Equal("failcomplete", Scene);
    }

    [Fact]
    public void ResultScreenShowsFailWithBannerAndRoutesRestartAndHome()
    {
        Parking(1);
        Do("hit boundery", "wait 3.1");
        Assert.True(On("fail") && log.ToString().Contains("banner shown"));
        Do("click restart");
        Assert.Equal("gameplayparking", Scene);
        Do("hit boundery", "wait 3.1", "click home");
        Assert.Equal("Loading", Scene);
    }

    [Fact]
    public void EnvironmentChunksSpawnBehindCarAndExpireAfter90Seconds()
    {
        FreeDrive();
        // Sitting in the refill zone keeps the tank from emptying during the 90-second wait below.
        Do("enter fuelfill");
        Program.Find("player").transform.position = new Vector3(-300, 0, 0);
        // Entering the chunk at x 0 while the car is at x −300 is expected to spawn the next chunk
        // at x −459.
        Do("enter environment1(Clone)", "wait 0.1");
        // The query is deferred, so each assert below reads the scene afresh.
        var chunks = Engine.objects.Where(o => o.name == "environment1(Clone)").Select(o => o.transform.position.x);
        Assert.Equal(new[] { 0f, -459f }, chunks);
        Do("wait 89.5");
        // The first chunk is older and has expired by now. The one just spawned lasts until its 90
        // s run out during the last second of waiting.
        Assert.Equal(new[] { -459f }, chunks);
        Do("wait 1");
        Assert.Empty(chunks);
    }

    [Fact]
    public void PropsSpinAboutZ()
    {
        Parking(1);
        var before = Program.Find("rotation").transform.localEulerAngles.z;
        Do("wait 1");
        // The prop is expected to turn 100 degrees about z in a second.
        Assert.Equal(100, Program.Find("rotation").transform.localEulerAngles.z - before, 1);
    }
}
