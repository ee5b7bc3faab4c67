// Example host: turns typed lines into what Unity would deliver to the scripts, one status line after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Host
{
    /// <summary>
    /// Each frame advances 0.1 s of unscaled time, so a wait of 0.5 s runs 5 frames.
    /// </summary>
    public const float FrameTime = 0.1f;
    /// <summary>
    /// Application.quitting sets this flag, and Run checks it before each read, so no input is read
    /// after a line that quits.
    /// </summary>
    bool quit;

    /// <summary>
    /// Register must run before LoadScene(2), because LoadScene indexes builders directly. Time is
    /// static, so timeScale is reset here in case an earlier host left it at 0. No frame runs yet,
    /// so the menu's Start waits for the first wait or key line.
    /// </summary>
    public Host()
    {
        Scenes.Register();
        Application.quitting += () => quit = true;
        Time.timeScale = 1;
        SceneManager.LoadScene(2);
    }

    public void Run(TextReader input)
    {
        string line;
        while (!quit && (line = input.ReadLine()) != null)
        {
            Line(line);
        }
    }

    public void Line(string line)
    {
        // Splitting on single spaces with empties removed lets extra spaces pass, and a blank line
        // returns early without a status line.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            switch (words[0])
            {
                case "call":
                    // A button press: the public method on the first active script that has it.
                    MonoBehaviour script = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().First(s => s.GetType().GetMethod(words[1]) != null);
                    // This is the type of the method's first parameter, or null for a
                    // parameterless method, in which case no argument is sent.
                    Type type = script.GetType().GetMethod(words[1]).GetParameters().FirstOrDefault()?.ParameterType;
                    // A GameObject argument is looked up by name, inactive objects included (call
                    // ActivatePanels RateUsPanel). Any other argument is converted with the
                    // invariant culture: "OnbtnClicked 3" passes int 3 and "Pause false" passes
                    // bool false. A missing argument throws, which the catch below reports.
                    script.SendMessage(words[1], type == null ? null : type == typeof(GameObject) ? Named(words[2]) : Convert.ChangeType(words[2], type, CultureInfo.InvariantCulture));
                    break;
                case "wait":
                    // The frame count is rounded from seconds divided by FrameTime: 0.7 gives 7
                    // frames, and 0.04 gives 0 frames.
                    for (int i = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); i > 0; i--)
                    {
                        PlayerLoop.Frame(FrameTime);
                    }
                    break;
                case "key":
                    // The key is held for exactly one frame and then released, so GetKeyDown is
                    // true on that frame alone.
                    Input.held.Add(Enum.Parse<KeyCode>(words[1]));
                    PlayerLoop.Frame(FrameTime);
                    Input.held.Clear();
                    break;
                case "trigger":
                    // This is the first active object with the tag; if there is none, the null
                    // result throws and the catch below reports it.
                    Collider other = GameObject.FindGameObjectWithTag(words[1]).GetComponent<Collider>();
                    // Distinct matters because SendMessage already reaches every script on an
                    // object, so an object with two scripts would otherwise get the trigger twice.
                    // ToList takes a snapshot before any handler changes the scene.
                    foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Select(s => s.gameObject).Distinct().ToList())
                    {
                        g.SendMessage("OnTriggerEnter", other);
                    }
                    break;
                case "collide":
                    // Only active objects are found here: an inactive name or an unused tag makes
                    // this throw, or it sends a Collision whose gameObject is null.
                    GameObject.Find(words[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.FindGameObjectWithTag(words[2]) });
                    break;
                case "show":
                    GameObject shown = Named(words[1]);
                    Console.WriteLine($"{shown.name}: active {shown.activeSelf}, tag {shown.tag}");
                    foreach (Component c in shown.GetComponents<Component>())
                    {
                        var fields = c.GetType().GetFields().Select(f => $"{f.Name} {f.GetValue(c)}");
                        // DeclaredOnly leaves out the inherited properties such as transform, and
                        // each listed getter actually runs.
                        var properties = c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => $"{p.Name} {p.GetValue(c)}");
                        Console.WriteLine($"  {c.GetType().Name}: {string.Join(", ", fields.Concat(properties))}");
                    }
                    break;
                default:
                    Console.WriteLine("lines: call <Method> [arg], wait <seconds>, key <KeyCode>, trigger <tag>, collide <name> <tag>, show <name>");
                    break;
            }
        }
        catch (Exception e)
        {
            // Only the message is printed, and the status line below still follows, so a failing
            // line never stops the session.
            Console.WriteLine(e.Message);
        }
        // A status line follows every non-blank line; PlayerPrefs keys that are not set print as
        // 0.
        Console.WriteLine($"[scene {SceneManager.GetActiveScene().buildIndex}, timeScale {Time.timeScale}, LevelComplete {PlayerPrefs.GetInt("LevelComplete")}, selectedIndex {PlayerPrefs.GetInt("selectedIndex")}]");
    }

    // Any object of the scene by name, inactive ones too.
    static GameObject Named(string name) => UnityEngine.Object.FindObjectsOfType<GameObject>(true).First(g => g.name == name);
}
