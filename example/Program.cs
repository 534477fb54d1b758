// The example: does the Unity engine's part for the scripts in src/ on the stand-in in stubs/. It
// loads scene 0, runs 60 frames a second of game time and takes a user's input as typed commands,
// one a line; after each it prints one line of state. What the stand-ins report goes to stderr.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

var host = new Host();
Console.WriteLine(host.Status());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    host.Do(line);
    Console.WriteLine(host.Status());
}

public class Host
{
    static readonly string[] Keys = { "music", "sound", "levelup", "myLevel", "TotalKills", "Game Start First" };

    public Host()
    {
        Scenes.Register();
        Engine.quit = false;
        Engine.Load(0);
        Engine.Frame();
    }

    /// <summary>click NAME, toggle NAME, key NAME, touch move|aim|shoot X Y or wait SECONDS, then
    /// one frame (two when a scene was loaded, so that it has started).</summary>
    public void Do(string command)
    {
        var word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.FirstOrDefault())
        {
            case "click":
                Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == word[1])?.OnPointerClick();
                break;
            case "toggle":
                var toggle = Object.FindObjectsOfType<Toggle>().FirstOrDefault(t => t.name == word[1]);
                if (toggle) toggle.isOn = !toggle.isOn;
                break;
            case "key":
                Input.keys.Add(Enum.Parse<KeyCode>(word[1]));
                break;
            case "touch":
                var input = Object.FindObjectOfType<FPSInputController>();
                var control = word[1] == "move" ? input.touchMove : word[1] == "aim" ? input.touchAim : input.touchShoot;
                var moved = new Vector2(float.Parse(word[2]), float.Parse(word[3]));
                Input.touches.Add(new Touch { position = control.area.center + moved, deltaPosition = moved });
                break;
            case "wait":
                for (int frames = (int)Math.Round(float.Parse(word[1]) * 60); frames > 0 && !Engine.quit; frames--) Frame();
                break;
        }
        Frame();
    }

    // One frame, and one more when it loaded a scene, so that the scene has started.
    static void Frame()
    {
        if (Engine.Frame()) Engine.Frame();
    }

    public string Status()
    {
        var status = $"scene={Application.loadedLevelName} timeScale={Time.timeScale} menus={string.Join(",", new[] { "MainMenu", "PauseMenu", "GameOver", "LevelUp" }.Where(m => GameObject.Find(m)))}";
        status += " prefs=" + string.Join(",", Keys.Select(k => k + ":" + PlayerPrefs.GetInt(k)));
        var ui = Object.FindObjectOfType<UIController>();
        if (ui) status += " music=" + (ui.Musix.isPlaying ? "on" : "off");
        if (Application.loadedLevelName == "1")
        {
            var game = Object.FindObjectOfType<GameManager>();
            status += $" health={game.health} healthSlider={game.PlayerHealth.value} enemySlider={game.EnemyHealth.value} position={game.player.transform.position}"
                + $" weapon={(GameObject.Find("MP5KA4") ? "MP5KA4" : "RPG")} enemies={GameObject.FindGameObjectsWithTag("Enemy").Length} drawn={GUI.drawn.Count}";
        }
        if (Application.loadedLevel == 1)
            status += " unlocked=" + string.Join(",", Object.FindObjectsOfType<Button>().Where(b => b.interactable && b.name != "back").Select(b => b.name));
        return status;
    }
}
