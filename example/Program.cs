// The start: the host's part that Unity would do. It builds the scenes, starts in scene 0 and plays
// one frame of 0.02 s a line of standard input; the README lists the words.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene(0);
string scene = null;
// Scene 0 is only queued above; this zero-length frame loads it at its end and prints its name,
// with the clock still at 0.
Frame(0f);
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A leading number repeats the line's frames, e.g. "25 W" holds W for 25 frames (0.5 s); when
    // the first word is not a number, TryParse leaves frames at 0, and the next line turns that
    // back into 1.
    int frames = 1, first = words.Length > 0 && int.TryParse(words[0], out frames) ? 1 : 0;
    frames = first == 1 ? frames : 1;
    bool show = false;
    // Keys count as held only during the frames of the line that names them.
    Input.held.Clear();
    for (int i = first; i < words.Length; i++)
    {
        string word = words[i];
        if (word == "fire")
        {
            Input.fire1Pressed = true;
        }
        else if (word == "mouse" && i + 2 < words.Length && float.TryParse(words[i + 1], CultureInfo.InvariantCulture, out float x)
            && float.TryParse(words[i + 2], CultureInfo.InvariantCulture, out float y))
        {
            Input.mousePosition = new Vector3(x, y, 0);
            i += 2;
        }
        else if (word == "start")
        {
            Button<LoadGameButton>()?.LoadScene();
        }
        else if (word == "restart")
        {
            Button<Restart>()?.RestartGame();
        }
        else if (word == "show")
        {
            show = true;
        }
        else if (Enum.GetNames<KeyCode>().FirstOrDefault(k => k == word || k == word + "Arrow") is string key)
        {
            Input.held.Add(Enum.Parse<KeyCode>(key));
        }
        else
        {
            Console.Error.WriteLine($"unknown word: {word}");
        }
    }
    for (int f = 0; f < frames; f++)
    {
        Frame(0.02f);
    }
    if (show)
    {
        Show();
    }
}
Show();

void Frame(float deltaTime)
{
    Engine.Step(deltaTime);
    // The name is printed only when the active scene changes, so each load shows once.
    if (SceneManager.GetActiveScene().name != scene)
    {
        scene = SceneManager.GetActiveScene().name;
        Console.WriteLine($"scene: {scene}");
    }
}

T Button<T>() where T : class
{
    // Takes the first object in the scene's list with such a component, inactive prefabs included.
    var button = Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(b => b != null);
    if (button == null)
    {
        Console.Error.WriteLine($"no {typeof(T).Name} button in this scene");
    }
    return button;
}

void Show()
{
    // Only active objects are listed; each line gives name, tag and position to two decimals, then
    // a sprite and health where the object has them.
    foreach (var o in Engine.objects.Where(o => o.activeSelf))
    {
        var p = o.transform.position;
        string text = FormattableString.Invariant($"{o.name} {o.tag} ({p.x:F2}, {p.y:F2}, {p.z:F2})");
        var renderer = o.GetComponent<SpriteRenderer>();
        text += renderer == null ? "" : " sprite " + (renderer.sprite?.name ?? "none");
        float? health = o.GetComponent<EnemyVitals>()?.health ?? o.GetComponent<PlayerVitals>()?.health;
        text += health == null ? "" : FormattableString.Invariant($" health {health}");
        Console.WriteLine(text);
    }
}
