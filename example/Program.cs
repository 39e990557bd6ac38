// The start plays Unity's part: builds the scenes from src/'s scripts and turns typed lines into events.
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// title is non-null only while the title screen is loaded. Main uses it both to put "title "
    /// in front of the command key and to skip the status line.
    /// </summary>
    static MainMenu title;
    static Rigidbody2D ball, left, right;
    static GameObject panel;
    static TMP_Text leftScore, rightScore;
    static PauseMenu pause;
    static Slider slider;
    static RotateToTarget follower;

    static void Main()
    {
        // Engine.Load clears the scene, calls Build, then sends Awake and Start to every
        // component, so Build must be set before the first Load.
        Engine.build = Build;
        Engine.Load("TitleScreen");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string[] word = line.Split(' ');
            try
            {
                // An unknown key throws KeyNotFoundException and a bad number throws
                // FormatException. A missing object from Find throws NullReferenceException. The
                // catch below turns all of these into "unknown here". For example, "move" on the
                // title screen looks up "title move", which is not in the table.
                commands[(title != null ? "title " : "") + word[0]](word);
                if (title == null)
                {
                    // A command that loads the title screen sets title again, so no status line
                    // follows it.
                    Console.WriteLine($"score {leftScore.text}-{rightScore.text} ball {ball.position} g{ball.gravityScale} players {left.position} {right.position} paused"
                        + $" {panel.activeInHierarchy} volume {AudioListener.volume} slider {slider.value} follower {follower.transform.position} {follower.transform.rotation.angle:0}");
                }
            }
            catch (SystemException)
            {
                Console.WriteLine($"unknown here: {line}");
            }
        }
    }

    static void Build(string scene)
    {
        // Only the name TitleScreen gives the title screen, which holds just a MainMenu. Any other
        // scene name builds the court.
        title = scene == "TitleScreen" ? Add<MainMenu>() : null;
        if (title != null)
        {
            return;
        }
        // Set writes fields by name through reflection, so each string must match a field declared
        // on that script exactly.
        var counter = Add<ScoreCounter>().Set("leftScore", leftScore = Add<TMP_Text>()).Set("rightScore", rightScore = Add<TMP_Text>());
        ball = Add<Rigidbody2D>(-6, 2);
        ball.gameObject.AddComponent<BallScore>().Set("scoreCounter", counter)
            .Set("pointLeft", Add<MonoBehaviour>(-6, 2, "PointLeft").transform).Set("pointRight", Add<MonoBehaviour>(6, 2, "PointRight").transform);
        left = Add<Movement>(-6, -3, "Player").gameObject.AddComponent<Rigidbody2D>();
        right = Add<Movement>(6, -3, "Player").gameObject.AddComponent<Rigidbody2D>();
        // The panel is a bare GameObject that starts inactive. The "menu" command only works while
        // it is active.
        panel = new() { activeInHierarchy = false };
        pause = Add<PauseMenu>().Set("pauseMenu", panel);
        slider = Add<Slider>();
        // The Slider setter calls onValueChanged, so every "volume" command ends in
        // MusicPlayer.ChangeVolume.
        slider.onValueChanged = Add<AudioSource>().gameObject.AddComponent<MusicPlayer>()
            .Set("bgMusic", new AudioClip[] { new("song1", 1), new("song2", 2) }).Set("volumeSlider", slider).ChangeVolume;
        follower = Add<RotateToTarget>(0, 4).Set("rotationSpeed", 5f).Set("moveSpeed", 2f).Set("defaultTarget", ball.transform);
    }

    /// <summary>
    /// The new GameObject adds itself to Engine.scene in its constructor, so everything Add makes
    /// is part of the loaded scene.
    /// </summary>
    static T Add<T>(float x = 0, float y = 0, string tag = null) where T : MonoBehaviour, new() =>
        new GameObject { tag = tag, transform = { position = new(x, y) } }.AddComponent<T>();

    /// <summary>
    /// Any other name gives null, and the caller's .gameObject or .transform then throws, which
    /// Main reports as unknown.
    /// </summary>
    static MonoBehaviour Find(string name) => name switch { "ball" => ball, "left" => left, "right" => right, _ => null };

    static Dictionary<string, Action<string[]>> commands = new()
    {
        ["title start"] = word => title.StartGame(),
        ["title quit"] = word => title.QuitGame(),
        ["move"] = word => Find(word[1]).gameObject.SendMessage("OnMove", new InputValue(new Vector2(float.Parse(word[2]), float.Parse(word[3])))),
        ["pause"] = word => pause.gameObject.SendMessage("OnPause"),
        ["menu"] = word => (panel.activeInHierarchy ? pause : null).returnMainMenu(),
        ["hit"] = word => ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(Engine.scene.First(o => o.CompareTag(word[1])))),
        ["wait"] = word => Engine.Wait(float.Parse(word[1])),
        ["volume"] = word => slider.value = float.Parse(word[1]),
        ["follow"] = word => follower.setTarget(Find(word[1]).transform),
        ["home"] = word => follower.setDefaultTarget(Find(word[1]).transform),
        ["reset"] = word => follower.resetTarget(),
    };
}
