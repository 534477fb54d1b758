// A short test for each part of the game, played through the example's scenes and commands on the
// Unity stand-in, each followed by the rules that part rests on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Collects everything written to Console.Error so that Reports can count logged lines; xUnit
    /// builds a new GameTests for each test, so each test starts with an empty writer.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    readonly Host host;

    /// <summary>
    /// Saved prefs, the time scale and Console.Error are static and shared, which is why the
    /// assembly attribute turns off parallel runs; they are reset and redirected before the Host is
    /// built, so lines logged while it starts are counted too.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Console.SetError(log);
        host = new Host();
    }

    /// <summary>
    /// Sends the commands to the host in the given order; the forms used below are "click Name",
    /// "toggle Name", "touch aim|move|shoot x y", "key Name" and "wait seconds".
    /// </summary>
    void Do(params string[] commands)
    {
        foreach (var command in commands) host.Do(command);
    }

    /// <summary>
    /// Advances the engine one frame per pass, so a count of zero or less runs no frames.
    /// </summary>
    void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    // Unlocks every level, then starts the given one from the level select.
    void StartLevel(int level)
    {
        // Set before "click Play" so that the select screen sees it; the level number is also the
        // name of the button that is clicked.
        PlayerPrefs.SetInt("levelup", 8);
        Do("click Play", "click " + level);
    }

    void ClearLevel()
    {
        // Enemies.Length is read only once, so the loop fires exactly as many shots as there are
        // enemies at the start, even though the array shrinks as enemies die.
        for (int i = Enemies.Length; i > 0; i--) Do("touch shoot 0 0");
    }

    /// <summary>
    /// A line counts only if it equals the text after trimming, which also drops a trailing '\r';
    /// lines that merely contain the text are not counted.
    /// </summary>
    int Reports(string line) => log.ToString().Split('\n').Count(l => l.Trim() == line);
    /// <summary>
    /// These helpers search the live scene on every call, so they see new objects after a scene
    /// load or a retry; Open relies on GameObject converting to false when Find returns null.
    /// </summary>
    static GameManager Game => Object.FindObjectOfType<GameManager>();
    static GameObject[] Enemies => GameObject.FindGameObjectsWithTag("Enemy");
    static Transform Player => GameObject.FindWithTag("Player").transform;
    static bool Open(string name) => GameObject.Find(name);
    /// <summary>
    /// Deals damage straight through GameManager's message, without any enemy, so tests can pick
    /// exact health values.
    /// </summary>
    static void Hurt(float hp) => GameObject.Find("GameManager").SendMessage("CalculatePlayerHealth", hp);

    [Fact]
    public void MainMenuPlaysRatesAndQuits()
    {
        var click = GameObject.Find("Click").GetComponent<AudioSource>();
        // "click Play" comes last because it leaves the menu: the level select is expected to be
        // the LevelCompleteLoader scene, where Escape does not quit, while Escape on the main menu
        // after "back" does.
        Do("click Rate", "click More", "click Play");
        Assert.True(click.isPlaying);
        Assert.Equal(1, Reports("OpenURL https://play.google.com/store/apps/details?id=com.example.game"));
        Assert.Equal(1, Reports("OpenURL https://play.google.com/store/apps/developer?id=ExampleStudio"));
        Assert.Equal("LevelCompleteLoader", Application.loadedLevelName);
        Do("key Escape");
        Assert.False(Engine.quit);
        Do("click back", "key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SoundOffKeepsTheClickSilent()
    {
        Do("toggle Sound", "click Rate");
        Assert.False(GameObject.Find("Click").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MusicAndSoundSettingsAreSavedAndApplied()
    {
        // With prefs cleared, starting the game is expected to write 1 for music, sound and the
        // first-start flag.
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("music"), PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("Game Start First")));
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        Do("toggle Music", "toggle Sound");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("music"), PlayerPrefs.GetInt("sound")));
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        Do("click Play", "click 1");
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        Do("click Pause", "toggle Music");
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        // Retry reloads the scene, so the Music source is looked up again rather than reused.
        Do("click Retry");
        var music = GameObject.Find("Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Do("click Pause", "toggle Music");
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        // In the level, turning music off is expected to disable the source, not only stop it.
        Assert.False(music.enabled);
    }

    [Fact]
    public void LevelSelectUnlocksBelowLevelupAndStartsTheLevel()
    {
        Do("click Play");
        // With cleared prefs only button "1" is interactable; "back" is left out because it stays
        // interactable.
        Assert.Equal(new[] { "1" }, Object.FindObjectsOfType<Button>().Where(b => b.interactable && b.name != "back").Select(b => b.name));
        // A locked button does nothing, so the select scene stays loaded.
        Do("click 2");
        Assert.Equal("LevelCompleteLoader", Application.loadedLevelName);
        Do("click back");
        Assert.Equal(0, Application.loadedLevel);
        Do("click Play", "click 1");
        // Level 1 is expected at scene index 3, with 1 stored under "myLevel".
        Assert.Equal((3, 1), (Application.loadedLevel, PlayerPrefs.GetInt("myLevel")));
    }

    [Fact]
    public void LevelStartShowsTheLevelAtItsPointWithItsSliders()
    {
        StartLevel(4);
        // Only Levels[4] is active for level 4, while the player starts at PlayerPoints[2].
        Assert.Equal(new[] { false, false, false, false, true, false, false, false }, Game.Levels.Select(l => l.activeSelf));
        Assert.Equal(Game.PlayerPoints[2].transform.position, Player.position);
        Assert.Equal((100f, 100f, 15f, 15f), (Game.PlayerHealth.maxValue, Game.PlayerHealth.value, Game.EnemyHealth.maxValue, Game.EnemyHealth.value));
        Assert.True(Open("swap"));
        Assert.Equal(1, Reports("RequestInterstitial"));
        Assert.Equal(2, Reports("Advertisement.Initialize YOUR_UNITY_ADS_GAME_ID"));
    }

    [Fact]
    public void TouchesAimMoveAndShootAndAreDrawnOnlyWithoutMenus()
    {
        Do("click Play", "click 1", "touch aim 10 20");
        // Aiming by (10, 20) is expected to pitch 1° and yaw 0.5°: forward.y = sin(1°) ≈ 0.0175
        // and forward.x ≈ sin(0.5°) ≈ 0.0087 to three places, i.e. 20 units of touch per degree.
        Assert.Equal(Math.Sin(Math.PI / 180), Player.forward.y, 4);
        Assert.Equal(Math.Sin(Math.PI / 360), Player.forward.x, 3);
        Do("touch move 0 50");
        // A move of 50 is expected to shift the player 0.5 × 5 / 60 ≈ 0.0417 along z.
        Assert.Equal(0.5 * 5 / 60, Player.position.z, 3);
        Do("touch shoot 0 0");
        // Level 1 starts with 6 enemies, so one shot leaves 5; three GUI draws are expected during
        // play and none once paused.
        Assert.Equal(5, Enemies.Length);
        Assert.Equal(3, GUI.drawn.Count);
        Do("click Pause");
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void ShotsKillAndSwapSwitchesToTheGrenadeLauncher()
    {
        StartLevel(2);
        Do("touch shoot 0 0");
        // Level 2 starts with 8 enemies and an enemy slider of 8; one rifle shot takes both to 7.
        Assert.Equal((7, 7f), (Enemies.Length, Game.EnemyHealth.value));
        Do("click swap", "touch shoot 0 0");
        Assert.Equal((false, true), (Open("MP5KA4"), Open("RPG")));
        // One RPG shot then kills two more (7 to 5), and TotalKills counts all three kills.
        Assert.Equal((5, 5f, 3), (Enemies.Length, Game.EnemyHealth.value, PlayerPrefs.GetInt("TotalKills")));
        Do("click swap");
        Assert.Equal((true, false), (Open("MP5KA4"), Open("RPG")));
    }

    [Fact]
    public void ClearingTheLevelUnlocksTheNextAndOpensLevelUpThreeSecondsLater()
    {
        Do("click Play", "click 1");
        // Level 1 shows no swap button, unlike level 4 above.
        Assert.False(Open("swap"));
        ClearLevel();
        // After 6 kills on level 1, "levelup" is expected to be 3 and one ad is shown at once.
        Assert.Equal((0f, 6, 3), (Game.EnemyHealth.value, PlayerPrefs.GetInt("TotalKills"), PlayerPrefs.GetInt("levelup")));
        Assert.Equal(1, Reports("Advertisement.Show"));
        // 2.9 s is not yet enough; the extra 0.1 s (3 s in all) opens LevelUp and freezes time.
        Do("wait 2.9");
        Assert.Equal((false, 1f), (Open("LevelUp"), Time.timeScale));
        Do("wait 0.1");
        Assert.Equal((true, 0f), (Open("LevelUp"), Time.timeScale));
    }

    [Fact]
    public void LevelupRisesOnlyWhenTheHighestUnlockedLevelIsCleared()
    {
        StartLevel(1);
        ClearLevel();
        // Clearing level 1 while "levelup" is already 8 leaves it at 8.
        Assert.Equal(8, PlayerPrefs.GetInt("levelup"));
    }

    [Fact]
    public void EnemyFireLowersHealthUntilGameOver()
    {
        Do("click Play", "click 1", "wait 4");
        // After 4 s of enemy fire, health has dropped by at least 1 but not below zero, and the
        // slider mirrors it.
        Assert.InRange(Game.health, 0, 99);
        Assert.Equal(Game.health, Game.PlayerHealth.value);
        Do("wait 30");
        Assert.Equal((true, 0f, 1), (Open("GameOver"), Time.timeScale, Reports("Advertisement.Show")));
    }

    [Fact]
    public void GameEndsOnlyBelowZeroAndOnlyOnce()
    {
        Do("click Play", "click 1");
        // Exactly 100 damage brings health to zero without ending the game; only a value below
        // zero ends it.
        Hurt(100);
        Assert.Equal((false, 1f), (Open("GameOver"), Time.timeScale));
        Hurt(1);
        // The second hit after the game has ended must not report again: one ad and one "Player
        // dead" in all.
        Hurt(1);
        Assert.Equal((true, 0f), (Open("GameOver"), Time.timeScale));
        Assert.Equal((1, 1), (Reports("Advertisement.Show"), Reports("Player dead")));
    }

    [Fact]
    public void PauseMenuPausesResumesRetriesAndLeaves()
    {
        Do("click Play", "click 1", "click Pause");
        Assert.Equal((true, 0f, 1), (Open("PauseMenu"), Time.timeScale, Reports("ShowInterstitial")));
        Do("click Resume", "touch shoot 0 0");
        Assert.Equal((false, 1f, 5), (Open("PauseMenu"), Time.timeScale, Enemies.Length));
        Do("click Pause", "click Retry");
        Assert.Equal((false, 1f, 6, "1"), (Open("PauseMenu"), Time.timeScale, Enemies.Length, Application.loadedLevelName));
        Do("click Pause", "click Main");
        Assert.Equal((0, 1f), (Application.loadedLevel, Time.timeScale));
    }

    [Fact]
    public void PauseDoesNothingWhileAMenuIsOpen()
    {
        Do("click Play", "click 1");
        // 301 damage is enough to end the game from full health, so the later Pause click finds
        // GameOver open.
        Hurt(301);
        Do("click Pause");
        Assert.Equal((false, 0), (Open("PauseMenu"), Reports("ShowInterstitial")));
    }

    [Fact]
    public void GameOverRetriesOrLeaves()
    {
        Do("click Play", "click 1");
        Hurt(301);
        Do("click Retry");
        // Retry from game over is expected to restore health to 100 and reload scene "1".
        Assert.Equal((false, 1f, 100f, "1"), (Open("GameOver"), Time.timeScale, Game.health, Application.loadedLevelName));
        Hurt(301);
        Do("click Main");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void LevelUpNextChangesLevelInPlaceAndRetrysAndMainLeave()
    {
        Do("click Play", "click 1");
        // The 60 damage leaves 40, so the later check shows that Next restores health to 100.
        Hurt(60);
        ClearLevel();
        Do("wait 3", "click Next");
        // Next switches to level 2 in the same scene: Levels[2] active, 8 enemies, enemy slider 8
        // and time running again.
        Assert.Equal((2, false, true, 8, 8f, 1f), (PlayerPrefs.GetInt("myLevel"), Game.Levels[1].activeSelf, Game.Levels[2].activeSelf, Enemies.Length, Game.EnemyHealth.value, Time.timeScale));
        Assert.Equal((100f, 100f), (Game.health, Game.PlayerHealth.value));
        Assert.Equal(Game.PlayerPoints[0].transform.position, Player.position);
        ClearLevel();
        Do("wait 3", "click Retrys");
        // Retrys restarts level 2 in place, with 8 enemies again and "myLevel" still 2.
        Assert.Equal((false, 8, 2), (Open("LevelUp"), Enemies.Length, PlayerPrefs.GetInt("myLevel")));
        ClearLevel();
        Do("wait 3", "click Main");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void NextAfterTheLastLevelLoadsTheMainMenu()
    {
        StartLevel(7);
        ClearLevel();
        Do("wait 3", "click Next");
        // Level 7 is the last level, so Next returns to scene 0.
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void SoldierPatrolsBeforeItsLastPointAndStopsNearThePlayer()
    {
        Do("click Play", "click 1");
        var soldier = Enemies[0].transform;
        var agent = soldier.GetComponent<NavMeshAgent>();
        var points = soldier.GetComponent<wayPoints1>().Points.Select(p => p.transform.position).ToArray();
        // The player is moved far away so that the soldier only patrols.
        Player.position = new Vector3(0, 0, -100);
        float nearest = float.MaxValue;
        for (int i = 0; i < 450; i++)
        {
            Engine.Frame();
            nearest = Math.Min(nearest, Vector3.Distance(soldier.position, points[2]));
        }
        // Over 450 frames the soldier gets no closer to points[2] than points[1] is (within 1
        // unit), so it turns back at points[1] and ends more than 5 units past it on z.
        Assert.InRange(nearest, Vector3.Distance(points[1], points[2]), Vector3.Distance(points[1], points[2]) + 1);
        Assert.True(soldier.position.z > points[1].z + 5);
        // A player 5 units away is expected to stop the agent and turn the soldier as checked;
        // moving the player away restarts the agent towards points[0].
        Player.position = soldier.position - new Vector3(0, 0, 5);
        Frames(2);
        Assert.False(agent.enabled);
        Assert.Equal((points[2] - soldier.position).normalized.z, soldier.forward.z, 3);
        Player.position = new Vector3(0, 0, -100);
        Frames(1);
        Assert.True(agent.enabled);
        Assert.Equal((points[0] - soldier.position).normalized.z, soldier.forward.z, 3);
    }

    [Fact]
    public void HelicopterFollowsTheTerrainPatrolsAndChasesThePlayer()
    {
        Do("click Play", "click 1");
        var heli = Enemies.First(e => e.GetComponent<wayPointsHeli>()).transform;
        Player.position = new Vector3(0, 0, -100);
        // Lifted 5 units, the helicopter is expected to be back at height 0 after 60 frames while
        // moving down z by more than 2.
        heli.position += new Vector3(0, 5, 0);
        float z = heli.position.z;
        Frames(60);
        Assert.Equal(0, heli.position.y);
        Assert.True(heli.position.z < z - 2);
        Player.position = heli.position + new Vector3(5, 0, 0);
        float distance = Vector3.Distance(heli.position, Player.position);
        Frames(30);
        // With the player 5 units to its side, 30 frames must close the gap by more than 1 unit.
        Assert.True(Vector3.Distance(heli.position, Player.position) < distance - 1);
    }

    [Fact]
    public void JetLoopsThroughItsPointsAndFiresItsCannonNearThePlayer()
    {
        Do("click Play", "click 1");
        var jet = GameObject.Find("Fighter").GetComponent<JetAI>();
        Player.position = new Vector3(0, 0, -1000);
        var visits = new System.Collections.Generic.List<int> { 0 };
        var start = jet.transform.position;
        Frames(1);
        // The first frame is expected to move the jet 0.5 units.
        Assert.Equal(0.5, Vector3.Distance(start, jet.transform.position), 3);
        for (int i = 0; i < 1500; i++)
        {
            Engine.Frame();
            // The index of the current target is logged only when it changes, so the list records
            // the order of points visited: 0, 1, 2 and then back to 0.
            int index = Array.IndexOf(jet.destination, jet.currentPoint);
            if (index != visits.Last()) visits.Add(index);
        }
        Assert.Equal(new[] { 0, 1, 2, 0, 1 }, visits.Take(5));
        Assert.False(jet.Cannon.activeSelf);
        Player.position = jet.transform.position;
        Frames(2);
        // With the player on the jet, the cannon turns on within two frames and health falls from
        // 100 to 95.
        Assert.True(jet.Cannon.activeSelf);
        Assert.Equal(95, Game.health);
    }
}
