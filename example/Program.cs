// The host's part of the game on the engine stand-in: it builds the scenes as the scene files
// would, then plays from commands typed one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ScriptableCore;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Start must run first, as it creates the shared assets and loads the menu; then each Run command
/// steps simulated frames and returns a Status line.
/// </summary>
public static class Program
{
    /// <summary>
    /// Wait steps whole frames of this many seconds, so one second is 50 steps.
    /// </summary>
    public const float Frame = 0.02f;
    public static readonly string[] Languages = { "ES_es", "EN_uk", "DE_de", "PT_pt", "IT_it", "PL_pl" };

    // The shared assets, made anew by Start.
    public static StringVariable Language;
    public static MirrorSet AllMirrors, LitMirrors;
    public static GameObjectVariable SelectedMirror;
    public static Vector3Variable SunPosition;
    public static FloatVariable SunAngle, LastAlignedPlanetHeight;
    public static GameEvent LanguageClick, PrompterDone, MirrorHit, WallHit, GemHit, MirrorTurn, StopAudio, StopAmbient, StartIntro, WinEvent, LoseEvent;

    public static void Main()
    {
        Start();
        Console.WriteLine(Status());
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Run(line));
    }

    /// <summary>
    /// Makes the shared assets, registers the scenes and loads the language menu.
    /// </summary>
    public static void Start()
    {
        // The invariant culture makes float.Parse and the F1 formats use a dot on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerLoop.Reset();
        // Each public static field of a ScriptableObject type gets a fresh instance, so a new
        // asset field above needs no change here.
        foreach (var field in typeof(Program).GetFields().Where(f => f.FieldType.IsSubclassOf(typeof(ScriptableObject))))
            field.SetValue(null, Activator.CreateInstance(field.FieldType));
        // This must follow the loop, or the loop would replace the asset it sets.
        SunPosition.SetValue(new Vector3(-100, 0, 0));
        PlayerLoop.Scenes["menu"] = BuildMenu;
        PlayerLoop.Scenes["mainStory"] = BuildStory;
        PlayerLoop.Scenes["game"] = BuildGame;
        PlayerLoop.Scenes["easterEgg"] = BuildEasterEgg;
        SceneManager.LoadScene("menu");
        Wait(2 * Frame);
    }

    /// <summary>
    /// Runs one command, flag, click, hold or wait, and returns the status, or a message quoting
    /// the line when it can't be read or its button isn't found.
    /// </summary>
    public static string Run(string line)
    {
        // A blank line leaves no words, so words[0] throws IndexOutOfRangeException and the line
        // is reported as unreadable.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "flag":
                    // Invokes the onClick of the active flag whose LanguageButton holds this code.
                    Object.FindObjectsOfType<LanguageButton>().First(b => b.Language == words[1]).GetComponent<Button>().onClick.Invoke();
                    Wait(Frame);
                    break;
                case "click":
                    // The button is down and held for one frame, then up for one, so a script
                    // polling the mouse sees one press at these screen coordinates.
                    Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                    Input.buttonDown = Input.buttonHeld = true;
                    Wait(Frame);
                    Input.buttonDown = Input.buttonHeld = false;
                    Wait(Frame);
                    break;
                case "hold":
                    var seconds = float.Parse(words[2]);
                    // For example, 'hold left 1' steps 1 frame with the button newly down, 50
                    // held, then 1 after the release: 52 in all.
                    EventSystem.current.Press(Object.FindObjectsOfType<RotationButton>().First(b => b.gameObject.name == words[1]).gameObject);
                    Input.buttonDown = Input.buttonHeld = true;
                    Wait(Frame);
                    Input.buttonDown = false;
                    Wait(seconds);
                    Input.buttonHeld = false;
                    EventSystem.current.Release();
                    Wait(Frame);
                    break;
                case "wait":
                    Wait(float.Parse(words[1]));
                    break;
                default:
                    return "can't read: " + line;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException or FormatException)
        {
            // Each command reads its words and numbers before stepping a frame, so a line rejected
            // here has changed nothing.
            return "can't read: " + line;
        }
        catch (InvalidOperationException)
        {
            return "not on screen: " + line;
        }
        return Status();
    }

    public static void Wait(float seconds)
    {
        // Rounded to whole frames: 1 second gives 50 steps, 0.005 seconds gives none, and a
        // negative time gives none.
        for (var i = (int)MathF.Round(seconds / Frame); i > 0; i--) PlayerLoop.Step(Frame);
    }

    /// <summary>
    /// One line of what a player would see and hear.
    /// </summary>
    public static string Status()
    {
        var scene = SceneManager.GetActiveScene().name;
        var seen = Object.FindObjectsOfType<Text>().Where(t => !string.IsNullOrEmpty(t.text)).Select(t => $"text \"{t.text}\"").Prepend(scene).ToList();
        if (scene == "game")
        {
            var selected = SelectedMirror.Value;
            seen.Add($"lit {LitMirrors.items.Count}");
            // The rotable part's local z angle in degrees, from 0 to 360; a mirror as built reads
            // 45.0.
            seen.Add(selected == null ? "selected none" : $"selected {selected.name} at {selected.GetComponent<Mirror>().rotablePart.transform.localEulerAngles.z:F1}");
            // FindObjectOfType sees only active objects, so this reads shown only while the canvas
            // and a button on it are active.
            seen.Add("rotation canvas " + (Object.FindObjectOfType<RotationButton>() != null ? "shown" : "hidden"));
            seen.Add("win canvas " + (Object.FindObjectOfType<EndGameManager>().WinCanvas.activeSelf ? "shown" : "hidden"));
            seen.Add($"camera y {Camera.main.transform.position.y:F1}");
        }
        if (scene == "easterEgg")
        {
            var beam = Object.FindObjectOfType<BeamController>();
            seen.Add("planets x " + string.Join(" ", Object.FindObjectsOfType<Planet>().Select(p => p.transform.position.x.ToString("F1"))));
            seen.Add("result " + (beam.victoryStuff.activeSelf ? "won" : beam.defeatStuff.activeSelf ? "lost" : "open"));
        }
        // Only BuildMenu makes an AudioManager, so Status in later scenes relies on that object
        // outliving the menu scene.
        var sources = Object.FindObjectOfType<AudioManager>().AudioSources;
        // A source counts while it is playing and unmuted, listed by its key; with none, the line
        // reads playing nothing.
        seen.Add("playing " + string.Join(" ", sources.Where(s => s.Value.isPlaying && !s.Value.mute).Select(s => s.Key).DefaultIfEmpty("nothing")));
        return string.Join(" | ", seen);
    }

    public static void BuildMenu()
    {
        Stage();
        var manager = Make("AudioManager");
        var ids = new[] { "intro", "Amb1", "Amb2", "Amb3", "Amb4", "Amb5", "Amb6", "turn" };
        foreach (var id in ids)
        {
            // Each source's clip is named after its id; only turn is a sound effect, and the rest
            // are ambient.
            var player = Make(id, manager.transform).AddComponent<AudioPlayer>();
            player.ID = id;
            player.Type = id == "turn" ? AudioPlayer.AudioType.SFX : AudioPlayer.AudioType.Ambient;
            player.Audio = player.gameObject.AddComponent<AudioSource>();
            player.Audio.clip = new AudioClip { name = id };
        }
        var audio = manager.AddComponent<AudioManager>();
        // The same LitMirrors asset is given to the game scene's mirrors and beam manager.
        audio.ActiveMirrors = LitMirrors;
        // Responses run in the order passed, so StopIntroAudio runs before StartAmbient.
        Listen(manager, PrompterDone, audio.StopIntroAudio, audio.StartAmbient);
        Listen(manager, MirrorHit, audio.UpdateAmbient);
        Listen(manager, StopAmbient, audio.StopAmbient);
        Listen(manager, StartIntro, () => audio.PlayAudio("intro"));
        Listen(manager, MirrorTurn, () => audio.PlayAudio("turn"));
        Listen(manager, StopAudio, () => audio.MuteAudio("turn"));
        foreach (var code in Languages)
        {
            var flag = Make(code);
            flag.AddComponent<Button>();
            var button = flag.AddComponent<LanguageButton>();
            (button.LanguageSelectionString, button.Language, button.OnClickEvent) = (Language, code, LanguageClick);
        }
    }

    public static void BuildStory()
    {
        Stage();
        var story = Make("Prompter");
        var prompter = story.AddComponent<TextPrompter>();
        (prompter.text, prompter.characterTimer, prompter.prompterDone) = (story.AddComponent<Text>(), 0.04f, PrompterDone);
        var placer = story.AddComponent<LanguageTextPlacer>();
        (placer.TextID, placer.Prompter, placer.LanguageSelection) = ("intro", prompter, new StringReference { Variable = Language });
        Set(Make("Picture", null, 0, -20).AddComponent<StoryImageSlider>(), "_speed", 2, "_endPosition", 0);
        var spectrum = Make("Spectrum");
        spectrum.AddComponent<RawImage>();
        Set(spectrum.AddComponent<SpectrumLoop>(), "_speed", 2, "_images", Textures("spectrum", 3));
        var loader = Make("SceneLoader").AddComponent<SceneLoader>();
        // PrompterDone also runs the AudioManager's StopIntroAudio and StartAmbient, registered in
        // BuildMenu.
        Listen(loader.gameObject, PrompterDone, loader.LoadGameScene);
    }

    /// <summary>
    /// The source fires along +x; the first mirror sends the beam up to the second, which sends it
    /// right to the wall. Turned left to its limit, the second mirror sends it to the gem.
    /// </summary>
    public static void BuildGame()
    {
        Stage();
        var end = Make("EndGameManager").AddComponent<EndGameManager>();
        (end.StopAmbient, end.StartIntro, end.WinCanvas) = (StopAmbient, StartIntro, Hidden("WinCanvas", "win"));
        Listen(end.gameObject, GemHit, end.OnGemHit);

        var prefabs = Make("Prefabs");
        // While Prefabs is inactive, FindObjectsOfType skips the beam template; an Instantiate
        // copy of it is an active root.
        prefabs.SetActive(false);
        // Mask value 1 is the bit for layer 0; lightSource is the template's own Light, which
        // Instantiate remaps to the copy's Light.
        var beam = Make("LightBeam", prefabs.transform).AddComponent<LightBeam>();
        (beam.velocityFactor, beam.raycastMask, beam.lightSource) = (10, new LayerMask { value = 1 }, beam.gameObject.AddComponent<Light>());
        (beam.wallHit, beam.mirrorHit, beam.gemHit) = (WallHit, MirrorHit, GemHit);
        var source = Make("LightBeamSource").AddComponent<LightBeamSource>();
        source.lightBeamPrefab = beam;
        // Euler(0, 90, 0) turns forward, +z, onto +x, the way the beam leaves.
        source.transform.rotation = Quaternion.Euler(0, 90, 0);
        var manager = Make("LightBeamManager").AddComponent<LightBeamManager>();
        Set(manager, "_litMirrorSet", LitMirrors, "sunPosition", new Vector3Reference { Variable = SunPosition }, "EndGameManager", end, "beamSources", new[] { source });

        PlaceMirror("Mirror1", 10, 0, 50, 40);
        PlaceMirror("Mirror2", 10, 10, 60, 30);
        // Box sizes are full extents: the wall spans y 8 to 12 around the beam's height of 10.
        Box("Wall", 20, 10, new Vector3(1, 4, 1));
        Box("Border", 25, 0, new Vector3(1, 100, 1));
        // The gem lies 10 units from Mirror2 at 30° above +x, at (10 + 8.66, 10 + 5); a part
        // turned to 60°, Mirror2's LeftLimit, reflects the upward beam that way.
        Box("Gem", 18.66f, 15, new Vector3(2, 2, 2));

        Set(Make("PointerController").AddComponent<PointerController>(), "_mirrorToRotate", SelectedMirror, "EndGameManager", end);
        var canvas = Make("RotationCanvas");
        // DirectionToRotate gets 0 for left and 1 for right, which Set turns into the field's enum
        // type when it is one.
        foreach (var (name, direction) in new[] { ("left", 0), ("right", 1) })
            Set(Make(name, canvas.transform).AddComponent<RotationButton>(), "MirrorToRotate", new GameObjectReference { Variable = SelectedMirror },
                "DirectionToRotate", direction, "MirrorTurn", MirrorTurn, "StopAudio", StopAudio);
        Set(Make("UIManager").AddComponent<UIManager>(), "_mirrorToRotate", new GameObjectReference { Variable = SelectedMirror }, "_rotationCanvas", canvas);

        var day = Make("Background").AddComponent<BackgroundTransition>();
        (day.SunAngle, day.DayMaterials) = (new FloatReference { Variable = SunAngle }, new[] { new Material { name = "day" } });
        // Angle 0 maps to 1 and angle 90 to 0, so Evaluate(45) gives 0.5, and angles outside 0 to
        // 90 hold at 1 or 0.
        day.TransitionCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(90, 0));
        var water = Make("Water");
        water.AddComponent<Renderer>();
        water.AddComponent<TextureAnimator>().textures = Textures("water", 4);
    }

    public static void BuildEasterEgg()
    {
        Stage();
        var controller = Make("GameController").AddComponent<GameController>();
        // Three planets at x = 0 and y = 20, 50 and 80; Status lists their x positions.
        controller.planets = new[] { 20, 50, 80 }.Select(y => Make("Planet", null, 0, y).AddComponent<Planet>()).ToArray();
        (controller.winEvent, controller.loseEvent, controller.lastAlignedPlanetHeight) = (WinEvent, LoseEvent, LastAlignedPlanetHeight);
        var beam = Make("Beam").AddComponent<BeamController>();
        (beam.maxHeight, beam.victoryStuff, beam.defeatStuff) = (new FloatReference { Variable = LastAlignedPlanetHeight }, Hidden("Victory", "win"), Hidden("Defeat", "lose"));
        var confetti = Make("Confetti").AddComponent<Confettizer>();
        confetti.confettiObjects = Enumerable.Range(1, 3).Select(i => Make("Confetti" + i, confetti.transform)).ToArray();
        confetti.shouldStartActive = new[] { true, false, false };
        // A win launches the beam and then enables confetti; a loss only launches the beam.
        Listen(beam.gameObject, WinEvent, beam.LaunchForVictory, confetti.EnableConfetti);
        Listen(beam.gameObject, LoseEvent, beam.LaunchForDefeat);
    }

    // The main camera, looking along +z from z = -10, and the event system.
    static void Stage()
    {
        var camera = Make("Main Camera");
        // Camera.main finds the camera by this tag, and Status reads its height.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        Make("EventSystem").AddComponent<EventSystem>();
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // The parent setter keeps the world position, so localPosition is set after it to hold the
        // given local x and y, with z at 0.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    // A box collider on layer 0, tagged as it is named.
    static GameObject Box(string tag, float x, float y, Vector3 size, Transform parent = null)
    {
        var box = Make(tag, parent, x, y);
        box.tag = tag;
        box.AddComponent<BoxCollider>().size = size;
        return box;
    }

    // Clicks find the mirror on layer 1, which the beam's mask leaves out; the beam reflects off
    // its rotable part.
    static void PlaceMirror(string name, float x, float y, float leftLimit, float rightLimit)
    {
        // The object is renamed after Box, so every mirror keeps the ClickableMirror tag under its
        // own name.
        var mirror = Box("ClickableMirror", x, y, new Vector3(2, 2, 2));
        (mirror.name, mirror.layer) = (name, 1);
        // A thin 4 × 0.2 box tagged Mirror and left on layer 0, which the beam's mask includes.
        var part = Box("Mirror", 0, 0, new Vector3(4, 0.2f, 1), mirror.transform);
        // At 45° the surface runs along (0.71, 0.71), which reflects a beam along +x to +y.
        part.transform.localRotation = Quaternion.Euler(0, 0, 45);
        Set(mirror.AddComponent<Mirror>(), "RotationSpeed", 30f, "LeftLimit", leftLimit, "RightLimit", rightLimit, "rotablePart", part,
            "_light", Make("Light", mirror.transform), "allMirrors", AllMirrors, "litMirrors", LitMirrors, "renderersToLight", new[] { part.AddComponent<Renderer>() });
    }

    // A hidden object whose Text shows the chosen language's text for the ID once it shows.
    static GameObject Hidden(string name, string textId)
    {
        var go = Make(name);
        var placer = go.AddComponent<LanguageTextPlacer>();
        (placer.TextID, placer.UsePrompter, placer.Text) = (textId, false, go.AddComponent<Text>());
        placer.LanguageSelection = new StringReference { Variable = Language };
        // While the object is inactive, its Text is left out of FindObjectsOfType and so out of
        // Status.
        go.SetActive(false);
        return go;
    }

    static Texture[] Textures(string name, int count) => Enumerable.Range(0, count).Select(i => new Texture { name = name + i }).ToArray();

    static void Listen(GameObject go, GameEvent gameEvent, params UnityAction[] responses)
    {
        // One GameEventListener per call lets an object answer several events; the listener
        // registers in OnEnable, so on an inactive object it ignores the event.
        var listener = go.AddComponent<GameEventListener>();
        listener.Event = gameEvent;
        foreach (var response in responses) listener.Response.AddListener(response);
    }

    // Sets fields as the inspector does, private ones too: name, value, name, value, …
    static void Set(object target, params object[] fields)
    {
        for (var i = 0; i < fields.Length; i += 2)
        {
            // Without DeclaredOnly, this finds the type's own fields and its inherited non-private
            // ones, but not a base class's private field; an unknown name gives null and the next
            // line throws.
            var field = target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An int given for an enum field becomes that enum's value; other values go to
            // SetValue as they are.
            field.SetValue(target, field.FieldType.IsEnum ? Enum.ToObject(field.FieldType, fields[i + 1]) : fields[i + 1]);
        }
    }
}
