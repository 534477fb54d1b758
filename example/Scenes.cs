// The example's scenes: what the editor's scenes hold for the scripts in src/, built in code for the
// Unity stand-in in stubs/. Only the objects that the scripts find, hold in their fields or act on.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The enemies of each level, as GameManager counts them.</summary>
    public static readonly int[] Targets = { 0, 6, 8, 14, 15, 16, 15, 7 };

    public static void Register()
    {
        // No scene of this project is at 2: LevelComplete loads the game scene "1" as 3.
        Engine.buildList = new (string, Action)[] { ("MainMenu", MainMenu), ("LevelCompleteLoader", LevelSelect), (null, null), ("1", Level) };
    }

    static void MainMenu()
    {
        var panel = New("MainMenu");
        New("GameManager").AddComponent<GameManager>();
        var ui = Sound(out var settings);
        ui.Tmusic = settings.musicTogle = Toggle("Music", panel, ui.ToggleMusic);
        ui.Sounds = settings.soundToggle = Toggle("Sound", panel, ui.ToggleSound);
        foreach (var name in new[] { "Play", "Rate", "More" }) Button(name, panel, () => ui.BtnControl(name));
    }

    static void LevelSelect()
    {
        LevelComplete select = null;
        for (int level = 1; level <= 7; level++)
        {
            var button = Button(level.ToString(), null, null);
            var levelSelect = select = button.gameObject.AddComponent<LevelComplete>();
            int chosen = level;
            button.onClick.AddListener(() => levelSelect.BtnControl(chosen));
        }
        Button("back", null, () => select.BtnBack("back"));
    }

    static void Level()
    {
        New("Terrain").AddComponent<Terrain>();
        var player = New("Player", tag: "Player");
        player.AddComponent<FPSController>();
        var input = player.AddComponent<FPSInputController>();
        input.touchMove = Control(0);
        input.touchAim = Control(300);
        input.touchShoot = Control(600);
        player.AddComponent<GunHanddle>();
        var guns = New("WeaponManager", tag: "WeaponManager").AddComponent<WeaponManager>();
        guns.machineGun = New("MP5KA4");
        guns.grenadeLauncher = New("RPG", active: false);
        guns.machineGun.AddComponent<Weapon>();
        guns.grenadeLauncher.AddComponent<Weapon>();
        New("Admob").AddComponent<GoogleMobileAdsDemoScript>();

        var game = New("GameManager").AddComponent<GameManager>();
        var ui = Sound(out var settings);
        game.menues = new GameObject[4];
        Menu(game, 1, "PauseMenu", ui, "Resume", "Retry", "Main");
        Menu(game, 2, "GameOver", ui, "Retry", "Main");
        Menu(game, 3, "LevelUp", ui, "Next", "Main", "Retrys");
        settings.musicTogle = Toggle("Music", game.menues[1], settings.ToggleMusic);
        ui.Sounds = settings.soundToggle = Toggle("Sound", game.menues[1], ui.ToggleSound);
        ui.Btn_swap = Button("swap", null, () => ui.BtnControl("swap")).gameObject;
        Button("Pause", null, () => ui.BtnControl("Pause"));

        game.player = player;
        game.PlayerHealth = New("PlayerHealth").AddComponent<Slider>();
        game.EnemyHealth = New("EnemyHealth").AddComponent<Slider>();
        game.PlayerPoints = new GameObject[6];
        game.Levels = new GameObject[8];
        game.Levels[0] = New("Level0", active: false);
        for (int level = 1; level <= 7; level++)
        {
            // Level 1 starts where the player stands; the others at PlayerPoints[level - 2].
            var at = new Vector3(1000 * (level - 1), 0, 0);
            if (level > 1) game.PlayerPoints[level - 2] = Point("PlayerPoint", at);
            game.Levels[level] = New("Level" + level, active: false);
            for (int i = 0; i < Targets[level]; i++) Enemy(game.Levels[level], at, i);
        }

        // The jet's loop passes within JetDistance of level 1's point once a round. Its Cannon stays
        // where it was placed, so its range covers the loop and JetAI alone decides when it fires.
        var jet = New("Fighter").AddComponent<JetAI>();
        jet.jet = jet.transform;
        jet.Player = player;
        jet.stop = 15;
        jet.JetDistance = 80;
        jet.destination = new[] { Point("JetPoint", new Vector3(-100, 40, 100)), Point("JetPoint", new Vector3(100, 40, 100)), Point("JetPoint", new Vector3(0, 40, -100)) };
        jet.transform.position = jet.destination[0].transform.position;
        jet.Cannon = New("Cannon", jet.gameObject);
        var cannon = jet.Cannon.AddComponent<EnemyFire>();
        cannon.range = 1000;
        cannon.damage = 5;
        cannon.fireRate = 1;
    }

    // An enemy on the line in front of the level's point. Its points: where it stands, 5 in front of
    // the player and the player's point, so its patrol brings it within 10 of the player. Every third
    // one is a helicopter.
    static void Enemy(GameObject level, Vector3 at, int i)
    {
        var enemy = New("Enemy", level, "Enemy");
        enemy.transform.position = at + new Vector3(0, 0, 20 + 5 * i);
        var points = new[] { enemy.transform.position, at + new Vector3(0, 0, 5), at }.Select(p => Point("Point", p)).ToArray();
        if (i % 3 == 2)
        {
            var heli = enemy.AddComponent<wayPointsHeli>();
            heli.Points = points;
            heli.stop = 1;
        }
        else
        {
            var soldier = enemy.AddComponent<wayPoints1>();
            soldier.Points = points;
            soldier.stop = 1;
            enemy.AddComponent<NavMeshAgent>();
        }
        enemy.AddComponent<EnemyFire>();
        enemy.AddComponent<SphereCollider>().radius = 1;
    }

    // The scene's music and click, and the two scripts that share them. MusicControler comes first, so
    // that its first-run defaults are set when UIController reads them.
    static UIController Sound(out MusicControler settings)
    {
        var music = New("Music").AddComponent<AudioSource>();
        var click = New("Click").AddComponent<AudioSource>();
        settings = New("MusicControler").AddComponent<MusicControler>();
        var ui = New("UIController").AddComponent<UIController>();
        ui.Musix = settings.Musix = music;
        ui.btnSound = click;
        return ui;
    }

    static GameObject New(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var created = new GameObject(name) { tag = tag };
        if (parent) created.transform.parent = parent.transform;
        created.SetActive(active);
        return created;
    }

    static GameObject Point(string name, Vector3 at)
    {
        var point = New(name);
        point.transform.position = at;
        return point;
    }

    static Button Button(string name, GameObject parent, Action click)
    {
        var button = New(name, parent).AddComponent<Button>();
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    static Toggle Toggle(string name, GameObject parent, Action change)
    {
        var toggle = New(name, parent).AddComponent<Toggle>();
        toggle.onValueChanged.AddListener(on => change());
        return toggle;
    }

    static void Menu(GameManager game, int index, string name, UIController ui, params string[] buttons)
    {
        game.menues[index] = New(name, active: false);
        foreach (var button in buttons) Button(button, game.menues[index], () => ui.BtnControl(button));
    }

    // A 200 × 200 control at x, with a blank placeholder image.
    static TouchScreenVal Control(float x) => new TouchScreenVal { area = new Rect(x, 0, 200, 200), image = new Texture2D(200, 200) };
}
