// Does Unity's part for the scripts in src/: builds the two scenes in code, fills the fields as the
// Inspector would, runs frames, and routes each command from standard input to a public method as
// a button, a flowchart or a key would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Fungus;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example
{
    /// <summary>
    /// Seconds per frame for every frame the example runs: wait 1 runs 50 frames of 0.02 s.
    /// </summary>
    public const float Frame = 0.02f;
    /// <summary>
    /// Null until the first Load; Load creates it before any Fill, because Fill hands it to every
    /// snapshot field, and Show prints the mixer line only once it is set. Being static, it
    /// outlives Frames.Reset.
    /// </summary>
    public static AudioMixer Mixer;
    /// <summary>
    /// Holds a single DepthOfField whose active flag is what Show and the tests read as the blur.
    /// </summary>
    public static VolumeProfile Profile;
    /// <summary>
    /// Public and non-public instance fields, so Set and Fill reach fields by name whatever their
    /// access.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Main()
    {
        // Each line of standard input is one command, read until input ends.
        First();
        for (string line; (line = Console.ReadLine()) != null;)
            Run(line);
    }

    /// <summary>The first scene: the music and the menu sounds.</summary>
    public static void First()
    {
        // Clears the objects, coroutines, recorded sounds and clock of any earlier run, so the
        // first scene starts at time 0.
        Frames.Reset();
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>().loop = true;
        var fade = music.AddComponent<FadeMusic>();
        // Lengths are in seconds and decide when the music moves on: the intro effect lasts 1 s,
        // the intro 4 s, the two game clips 2 and 2.5 s.
        fade.m_IntroSoundEffect = Clip("m_IntroSoundEffect", 1);
        fade.m_IntroClip = Clip("m_IntroClip", 4);
        fade.m_GameLoopClip = new List<AudioClip> { Clip("m_GameLoopClip 1", 2), Clip("m_GameLoopClip 2", 2.5f) };
        fade.m_EndClip = Clip("m_EndClip", 3);
        fade.m_OutroClip = Clip("m_OutroClip", 1.5f);
        Sounds<AudioMenuEvents>("MenuSounds");
        // AddComponent has already run each Awake; Start only runs inside a frame, so one frame
        // runs before the first command.
        Frames.Run(Frame);
    }

    /// <summary>The game scene: sounds, ambience, diary, and the dialogue and notebook UI.</summary>
    public static void Load()
    {
        // Destroys every root object not marked by DontDestroyOnLoad, so what the first scene kept
        // lives on beside what is built below; the tests expect a second MenuSounds for a while
        // after a load.
        Frames.LoadScene();
        Sounds<AudioMenuEvents>("MenuSounds");
        new GameObject("MusicLinker").AddComponent<MusicLinker>();

        Mixer = new AudioMixer { name = "Mixer" };
        // Each parameter starts silent at -80 dB, and SetFloat only changes names that already
        // exist, so these three are the only ones that can move.
        foreach (var parameter in new[] { "VolLivingRoom", "VolKitchen", "VolEmpty" })
            Mixer.parameters[parameter] = -80;
        var ambience = new GameObject("Ambience").AddComponent<AudioAmbienceManager>();
        Fill(ambience);
        // Fill only sets clips, clip arrays, snapshots and fields named volume..., so the mixer
        // and the three room sources are given by hand after it.
        ambience.AmbianceMixer = Mixer;
        ambience.AS_LivingRoom = Child("LivingRoom", ambience.gameObject).AddComponent<AudioSource>();
        ambience.AS_Kitchen = Child("Kitchen", ambience.gameObject).AddComponent<AudioSource>();
        ambience.AS_Empty = Child("Empty", ambience.gameObject).AddComponent<AudioSource>();
        foreach (var source in ambience.GetComponentsInChildren<AudioSource>(true))
            source.loop = true;
        Sounds<AudioDiaryEvents>("Diary");
        Sounds<AudioGEEvents>("House");
        Sounds<AudioSFXEvents>("Actions");

        Profile = new VolumeProfile { name = "Profile" };
        Profile.components.Add(new DepthOfField { name = "DepthOfField" });
        var ui = new GameObject("Feedback");
        ui.AddComponent<SwipeControl>().CanInteract = false;
        var feedback = ui.AddComponent<FeedbackManager>();
        // Set finds the field by name; a name the type lacks gives a null FieldInfo and a
        // NullReferenceException.
        Set(feedback, "m_Volume", Profile);
        var button = Child("CarnetButton", ui).AddComponent<Button>();
        button.interactable = false;
        Set(feedback, "m_CarnetButton", button);
        Set(feedback, "m_ClickableObjets", Enumerable.Range(1, 3)
            .Select(i => Child("Clickable " + i, ui).AddComponent<Clickable2D>()).ToList());

        var characters = Child("Characters", ui);
        Set(feedback, "m_CharactersParent", characters);
        var carnet = Child("Carnet", ui);
        foreach (VisualCharacter character in Enum.GetValues(typeof(VisualCharacter)))
        {
            var sprites = Child(character.ToString(), characters);
            sprites.AddComponent<CanvasGroup>();
            // Spreads the holders along x in enum order: 100 × index − 200 puts Elie at −200,
            // Lydia at 0 and Anon at 200, all at y 50, so a move back to zero is visible.
            sprites.transform.localPosition = new Vector3(100 * (int)character - 200, 50, 0);
            // Three poses per character, each fully transparent until one is chosen.
            for (int i = 0; i < 3; i++)
                Child(character + " " + i, sprites).AddComponent<Image>().color = new Color(1, 1, 1, 0);
            // The name follows the enum member, e.g. m_LydiaSpriteParent, so each member of
            // VisualCharacter needs a matching field.
            Set(feedback, "m_" + character + "SpriteParent", sprites.transform);

            var page = new CharacterPage { m_Character = character };
            // One object per public GameObject field of CharacterPage, named after the field minus
            // its first two characters: a field m_ContentFull would give "Cho ContentFull".
            foreach (var field in typeof(CharacterPage).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            {
                var part = Child(character + " " + field.Name.Substring(2), carnet);
                // Only the Empty parts start active, so a fresh page shows empty slots and hides
                // the Full ones.
                part.SetActive(field.Name.EndsWith("Empty"));
                field.SetValue(page, part);
            }
            feedback.m_CharacterPages.Add(page);
        }
        feedback.m_SelectedButton = Child("Selected", carnet).transform;
        feedback.m_UnselectedButtons = Child("Unselected", carnet).transform;
        // Map starts as the selected tab; Relation and Hypothese start unselected, in that order.
        foreach (var tab in new[] { "Map", "Relation", "Hypothese" })
            Set(feedback, "m_Button" + tab, Child(tab, (tab == "Map" ? feedback.m_SelectedButton : feedback.m_UnselectedButtons).gameObject));
        Set(feedback, "m_CarnetActif", Child("CarnetActif", carnet));
        Set(feedback, "m_QuitButton", Child("QuitButton", carnet));
        Frames.Run(Frame);
    }

    /// <summary>Runs one command, then prints the sounds that it started.</summary>
    public static void Run(string line)
    {
        // Counted first so that only the sounds this command starts are printed.
        int before = AudioSource.started.Count;
        // A blank line yields no words, FirstOrDefault gives null, and nothing runs or prints.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: break;
                case "load": Load(); break;
                case "show": Show(); break;
                // The key is down only during the next frame and released at its end; key itself
                // runs no frame, so a following wait is what lets scripts see it.
                case "key": Frames.Hold(Enum.Parse<KeyCode>(words[1])); break;
                case "wait":
                    // Seconds become whole frames, rounded: wait 0.48 runs 24 frames, wait 0 runs
                    // none.
                    for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Frame); i > 0; i--)
                        Frames.Run(Frame);
                    break;
                default: Call(words); break;
            }
        }
        catch (Exception e)
        {
            // Invoke wraps what the called method throws, so the inner message is the useful one;
            // an error ends only this command and the loop keeps reading.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
        foreach (var sound in AudioSource.started.Skip(before))
            Console.WriteLine($"  {sound.time:0.00}s {sound.source.gameObject.name} plays {sound.clip.name} at {sound.volume:0.00}");
    }

    static void Call(string[] words)
    {
        // Commands take the form Type.Method; a word without a dot makes name[1] throw, which the
        // catch reports.
        var name = words[0].Split('.');
        // Matches the simple type name and takes the first live match, oldest object first, so
        // with two copies of a script the older one is called.
        var target = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == name[0])
            ?? throw new ArgumentException("no live " + name[0]);
        // Finds public methods only; an overloaded name throws because the match is ambiguous.
        var method = target.GetType().GetMethod(name[1]) ?? throw new ArgumentException("no method " + words[0]);
        // Each parameter takes the next word; too few words throw, extra words are ignored.
        method.Invoke(target, method.GetParameters().Select((p, i) => Argument(p.ParameterType, words[i + 1])).ToArray());
    }

    /// <summary>
    /// SetCharacterPose Lydia 1 gives VisualCharacter.Lydia and the int 1; a Transform is looked up
    /// by its object's name.
    /// </summary>
    static object Argument(Type type, string word) =>
        type.IsEnum ? Enum.Parse(type, word)
        : type == typeof(Transform) ? GameObject.Find(word).transform
        : Convert.ChangeType(word, type, CultureInfo.InvariantCulture);

    static void Show()
    {
        Console.WriteLine($"time {Time.time:0.00}s");
        // This line appears only once a load has created the mixer and the profile.
        if (Mixer != null)
            Console.WriteLine($"mixer {string.Join(", ", Mixer.parameters.Select(p => $"{p.Key} {p.Value:0.##} dB"))}, snapshot {Mixer.snapshot?.name}; blur {(Profile.TryGet(out DepthOfField depth) && depth.active ? "on" : "off")}");
        foreach (var root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
            Show(root, "");
    }

    static void Show(Transform t, string indent)
    {
        var g = t.gameObject;
        var line = indent + g.name + (g.activeSelf ? "" : " (inactive)") + " at " + t.localPosition;
        if (g.GetComponent<CanvasGroup>() is CanvasGroup group) line += $", alpha {group.alpha:0.##}";
        if (g.GetComponent<Image>() is Image image) line += $", alpha {image.color.a:0.##}";
        if (g.GetComponent<Button>() is Button button) line += ", interactable " + button.interactable;
        if (g.GetComponent<Clickable2D>() is Clickable2D clickable) line += ", ClickEnabled " + clickable.ClickEnabled;
        if (g.GetComponent<SwipeControl>() is SwipeControl swipe) line += ", CanInteract " + swipe.CanInteract;
        if (g.GetComponent<AudioSource>() is AudioSource source && source.isPlaying)
            line += $", plays {source.clip.name} at {source.time:0.00}s{(source.loop ? ", looping" : "")}";
        Console.WriteLine(line);
        foreach (Transform child in t)
            Show(child, indent + "  ");
    }

    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    public static void Set(object target, string field, object value) => target.GetType().GetField(field, Fields).SetValue(target, value);

    /// <summary>
    /// The AudioSource comes before T, so it exists when T's Awake runs inside AddComponent; Fill
    /// then runs after Awake but before Start, which waits for the next frame.
    /// </summary>
    static void Sounds<T>(string name) where T : MonoBehaviour, new()
    {
        var sounds = new GameObject(name);
        sounds.AddComponent<AudioSource>();
        Fill(sounds.AddComponent<T>());
    }

    /// <summary>Each clip field gets a clip named after it (an array, two), each snapshot one of the
    /// mixer's, and each volume a value of its own.</summary>
    static void Fill(MonoBehaviour events)
    {
        // Drops by 0.03 before each volume field is set, so the first gets 0.97, the next 0.94,
        // and every volume differs; a test can tell which field a sound used.
        float volume = 1;
        foreach (var field in events.GetType().GetFields(Fields))
        {
            if (field.FieldType == typeof(AudioClip))
                field.SetValue(events, Clip(field.Name, 1));
            if (field.FieldType == typeof(AudioClip[]))
                field.SetValue(events, new[] { Clip(field.Name + " 1", 1), Clip(field.Name + " 2", 1) });
            if (field.FieldType == typeof(AudioMixerSnapshot))
                field.SetValue(events, new AudioMixerSnapshot { name = field.Name, audioMixer = Mixer });
            if (field.Name.StartsWith("volume"))
                field.SetValue(events, volume -= 0.03f);
        }
    }
}
