/*
 * Builds the example's first scene before every test and drives it through Example.Run, the same
 * path that standard input takes, then checks the recorded sounds, the mixer's decibel values and
 * snapshot, the blur flag and object states. Do captures what the commands print, keeps it in log,
 * fails on any error line and returns only the sounds its own lines started. Plays turns each row
 * into one command and checks the single sound it yields against the events object's own fields.
 * Waits are counted in frames of 0.02 s, so every timing below is a whole number of frames.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Fungus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Each test starts the example's first scene and drives it with the example's commands;
/// they share the engine's state, so they run one at a time, as the tests of one class do.</summary>
public class GameTests
{
    /// <summary>
    /// Output of the most recent Do only, including Debug.Log lines and the sound lines that Run
    /// prints.
    /// </summary>
    string log;

    /// <summary>
    /// xUnit creates a new instance for each test, so every test begins from a reset engine at time
    /// 0.
    /// </summary>
    public GameTests() => Example.First();

    /// <summary>Runs the lines as the example does; returns the sounds they started.</summary>
    List<Sound> Do(params string[] lines)
    {
        int before = AudioSource.started.Count;
        var output = new StringWriter();
        System.Console.SetOut(output);
        foreach (var line in lines)
            Example.Run(line);
        log = output.ToString();
        // Run catches and prints every command error, so this is how a failing command fails the
        // test.
        Assert.DoesNotContain("error:", log);
        return AudioSource.started.Skip(before).ToList();
    }

    /// <summary>Each row, "Method clipArray volumeField", plays one clip of that array at that volume.</summary>
    void Plays<T>(params string[] rows) where T : MonoBehaviour
    {
        // After a load two AudioMenuEvents can exist; this takes the older, the same one Call
        // picks.
        var events = Object.FindObjectOfType<T>();
        foreach (var row in rows.Select(r => r.Split(' ')))
        {
            var sound = Assert.Single(Do(typeof(T).Name + "." + row[0]));
            // Fill names array clips after their field plus a space and a number; the space keeps
            // one array from matching another whose name begins the same way.
            Assert.StartsWith(row[1] + " ", sound.clip.name);
            // Public fields only, compared exactly: the sound must use the field's value itself.
            Assert.Equal(typeof(T).GetField(row[2]).GetValue(events), sound.volume);
            Assert.Same(events.gameObject, sound.source.gameObject);
        }
    }

    static float Db(string parameter) => Example.Mixer.parameters[parameter];
    /// <summary>
    /// The profile's only component is the DepthOfField, so index 0 is the blur.
    /// </summary>
    static bool Blur => Example.Profile.components[0].active;
    /// <summary>
    /// Find also returns inactive objects here, which is what lets this report false.
    /// </summary>
    static bool Active(string name) => GameObject.Find(name).activeSelf;
    static IEnumerable<Transform> Characters => GameObject.Find("Characters").transform.Cast<Transform>();

    [Fact]
    public void AmbienceLoopsPlayAndEachRoomFadesIn()
    {
        var sounds = Do("load");
        var ambience = Object.FindObjectOfType<AudioAmbienceManager>();
        // Load starts the three room loops in this order, each at its own volume field.
        Assert.Equal(new[] { "AMB_LivingRoom", "AMB_Kitchen", "AMB_EmptyLivingRoom" }, sounds.Select(s => s.clip.name));
        Assert.Equal(new[] { ambience.volumeLivingRoom, ambience.volumeKitchen, ambience.volumeEmpty }, sounds.Select(s => s.volume));
        Assert.True(sounds.All(s => s.source.isPlaying && s.source.loop));
        Do("wait 1");
        // Within 1 s the living room has risen from −80 dB to 0 dB.
        Assert.Equal(0, Db("VolLivingRoom"), 2);
        foreach (var (room, group) in new[] { ("ToKitchen", "VolKitchen"), ("ToEmpty", "VolEmpty"), ("ToLivingRoom", "VolLivingRoom") })
        {
            // Each move gets one second; afterwards the new room is at 0 dB and both others back
            // at −80, to two decimals.
            Do("AudioAmbienceManager." + room, "wait 1");
            foreach (var parameter in Example.Mixer.parameters.Keys)
                Assert.Equal(parameter == group ? 0 : -80, Db(parameter), 2);
        }
    }

    [Fact]
    public void FadeIsLinearInGainSoHalfwayIsMinusSixDecibels()
    {
        // 24 frames after ToKitchen the fade is about halfway; at half gain 20 × log10(0.5) ≈
        // −6.02 dB, so the rising kitchen and the falling living room both read close to −6.
        Do("load", "wait 1", "AudioAmbienceManager.ToKitchen", "wait 0.48");
        Assert.InRange(Db("VolKitchen"), -6.5f, -5.5f);
        Assert.InRange(Db("VolLivingRoom"), -6.5f, -5.5f);
    }

    [Fact]
    public void DiaryPlaysItsClipsAndSwitchesSnapshots()
    {
        Do("load");
        Assert.Equal("SS_ClosedDiary", Example.Mixer.snapshot.name);
        Plays<AudioDiaryEvents>("PlayOpenDiary openDiaryClips volumeOpenDiary");
        Assert.Equal("SS_OpenedDiary", Example.Mixer.snapshot.name);
        Plays<AudioDiaryEvents>("PlayCloseDiary closeDiaryClips volumeCloseDiary");
        Assert.Equal("SS_ClosedDiary", Example.Mixer.snapshot.name);
        Plays<AudioDiaryEvents>("PlayTurnPageDiary turnPageClips volumeTurnPageDiary",
            "PlayMarkerSelectionDiary markerSelectionClips volumeMarkerSelDiary",
            "PlayCharacterSelectionDiary characterSelectionClips volumeCharacterSelDiary",
            "PlayClicDiary clicClips volumeClicDiary", "PlayLetterDiary letterClips volumeLetterDiary");
    }

    [Fact]
    public void NullOrEmptyClipArrayPlaysNothingButTheSnapshotStillChanges()
    {
        Do("load");
        var diary = Object.FindObjectOfType<AudioDiaryEvents>();
        // Null and, below, an empty array must both give no sound and no error, while the snapshot
        // still changes.
        Example.Set(diary, "openDiaryClips", null);
        Assert.Empty(Do("AudioDiaryEvents.PlayOpenDiary"));
        Assert.Equal("SS_OpenedDiary", Example.Mixer.snapshot.name);
        Example.Set(diary, "closeDiaryClips", new AudioClip[0]);
        Assert.Empty(Do("AudioDiaryEvents.PlayCloseDiary"));
        Assert.Equal("SS_ClosedDiary", Example.Mixer.snapshot.name);
    }

    [Fact]
    public void HouseSounds()
    {
        Do("load");
        Plays<AudioGEEvents>("PlayOpenGenDoor openGenDoorClips volumeOpenGenDoor",
            "PlayCloseGenDoor closeGenDoorClips volumeCloseGenDoor",
            "PlayOpenEntryDoor openEntryDoorClips volumeOpenEntryDoor",
            "PlayCloseEntryDoor closeEntryDoorClips volumeCloseEntryDoor",
            "PlayInteraction interactionClips volumeInteraction", "PlayLetter letterClips volumeLetter");
    }

    [Fact]
    public void MenuSoundsSurviveTheLoadAndTheNewCopyRemovesItself()
    {
        var first = Object.FindObjectOfType<AudioMenuEvents>();
        Plays<AudioMenuEvents>("PlayClicMenu clicMenuClips volumeClicMenu",
            "PlayTransition transitionClips volumeTransition", "PlaySwipe swipeClips volumeSwipe");
        // Both copies still exist 0.9 s after the load; 0.2 s later the new one has gone.
        Do("load", "wait 0.9");
        Assert.Equal(2, Object.FindObjectsOfType<AudioMenuEvents>().Length);
        Do("wait 0.2");
        Assert.Same(first, Assert.Single(Object.FindObjectsOfType<AudioMenuEvents>()));
        Plays<AudioMenuEvents>("PlayClicMenu clicMenuClips volumeClicMenu");
    }

    [Fact]
    public void ActionSounds()
    {
        Do("load");
        // A second word gives the clip and volume names where they differ from the method's, so
        // SpongeFLoor calls PlaySpongeFLoor but expects SFX_SpongeFloor and volumeSpongeFloor.
        Plays<AudioSFXEvents>(new[] { "HangOutPhone", "ChairDrag", "HelpLydia", "ChipsManipulation", "TakeChips",
            "ChipsOpen", "ChipsBowl", "BasketTake", "PickBottle", "SpongeFLoor SpongeFloor", "DropBottleDesk", "SitFloor",
            "BreakBottle", "LookForGarland", "TakeBowl", "WineBasketOnTable", "WipeGlassOnFloor" }
            .Select(a => a.Split(' ')).Select(a => $"Play{a[0]} SFX_{a.Last()} volume{a.Last()}").ToArray());
    }

    [Fact]
    public void MusicGoesFromIntroToGameToEndToOutroEachWhenTheCurrentClipEnds()
    {
        var music = Object.FindObjectOfType<FadeMusic>().GetComponent<AudioSource>();
        var previous = AudioSource.started.Single();
        Assert.Equal("m_IntroSoundEffect", previous.clip.name);
        // wait 0 runs no frame, so the intro clip follows the effect on its own; each key asks for
        // the next section, which may start only when the current clip ends.
        foreach (var (command, clip) in new[] { ("wait 0", "m_IntroClip"), ("key A", "m_GameLoopClip"), ("key Z", "m_EndClip"), ("key E", "m_OutroClip") })
        {
            // Seconds left of the previous clip plus one frame: a 4 s clip started at 1.00 s,
            // checked at 2.00 s, gives a wait of 3.02 s.
            float untilEnd = previous.time + previous.clip.length - Time.time + 0.02f;
            var next = Assert.Single(Do(command, "wait " + untilEnd.ToString(CultureInfo.InvariantCulture)));
            Assert.StartsWith(clip, next.clip.name);
            Assert.Same(music, next.source);
            // The next clip must start on the frame the previous one ends, to three decimals.
            Assert.Equal(previous.time + previous.clip.length, next.time, 3);
            previous = next;
        }
        // Looping is off once the outro plays, so the music stops after it.
        Assert.False(music.loop);
    }

    [Fact]
    public void GameClipsChainOneAfterAnother()
    {
        // The first sound is not a game clip and is skipped; each later one must start as the one
        // before ends.
        var sounds = Do("wait 1", "key A", "wait 12");
        Assert.True(sounds.Count >= 4);
        Assert.All(sounds.Skip(1), s => Assert.StartsWith("m_GameLoopClip", s.clip.name));
        for (int i = 2; i < sounds.Count; i++)
            Assert.Equal(sounds[i - 1].time + sounds[i - 1].clip.length, sounds[i].time, 3);
    }

    [Fact]
    public void MusicLinkerReachesTheSurvivingMusic()
    {
        // The linker that Load creates must reach the music kept from the first scene: the end
        // clip plays on the FadeMusic object within 4 s.
        var sounds = Do("wait 1.1", "load", "MusicLinker.SetEndMusic", "wait 4");
        Assert.Equal("m_EndClip", sounds.Last().clip.name);
        Assert.Same(Object.FindObjectOfType<FadeMusic>().gameObject, sounds.Last().source.gameObject);
    }

    [Fact]
    public void MusicLinkerWithoutMusicDoesNothing()
    {
        // With the music destroyed before the load, the linker's calls must start nothing and
        // raise no error.
        Object.Destroy(Object.FindObjectOfType<FadeMusic>().gameObject);
        Do("load");
        Assert.Empty(Do("MusicLinker.SetGameMusic", "MusicLinker.SetEndMusic", "MusicLinker.SetOutroMusic", "wait 1"));
    }

    [Fact]
    public void DialogueClosesHalfwayThroughTheFade()
    {
        // 0.22 s is 11 frames: characters are partly faded, blur is on and both inputs are still
        // off.
        Do("load", "FeedbackManager.DisableDialogue", "wait 0.22");
        var button = GameObject.Find("CarnetButton").GetComponent<Button>();
        var swipe = Object.FindObjectOfType<SwipeControl>();
        Assert.True(Blur);
        Assert.False(button.interactable || swipe.CanInteract);
        Assert.All(Characters, c => Assert.InRange(c.GetComponent<CanvasGroup>().alpha, 0.1f, 0.9f));
        // By 0.28 s the blur is off and input is back; 0.3 s later every character sits at zero,
        // fully transparent.
        Do("wait 0.06");
        Assert.False(Blur);
        Assert.True(button.interactable && swipe.CanInteract);
        Do("wait 0.3");
        Assert.All(Characters, c => Assert.Equal((Vector3.zero, 0f), (c.localPosition, c.GetComponent<CanvasGroup>().alpha)));
    }

    [Fact]
    public void ResetMovesCharactersBackWithoutFadingAndGivesInputBackAtOnce()
    {
        // Blur and input return at once, while the characters are still away from zero.
        Do("load", "FeedbackManager.ResetPositionAndFadeCharactere");
        Assert.False(Blur);
        Assert.True(GameObject.Find("CarnetButton").GetComponent<Button>().interactable);
        Assert.True(Object.FindObjectOfType<SwipeControl>().CanInteract);
        Assert.All(Characters, c => Assert.NotEqual(Vector3.zero, c.localPosition));
        // Eight frames later they are back at zero and at alpha 1.
        Do("wait 0.16");
        Assert.All(Characters, c => Assert.Equal((Vector3.zero, 1f), (c.localPosition, c.GetComponent<CanvasGroup>().alpha)));
    }

    [Fact]
    public void NotebookBlursAndBlocksInputUntilClosedThenSwipingReturnsAfterADelay()
    {
        Do("load", "FeedbackManager.DepthDesactivation");
        Assert.False(Blur);
        Do("FeedbackManager.DepthActivation");
        Assert.True(Blur);
        var swipe = Object.FindObjectOfType<SwipeControl>();
        var clickables = Object.FindObjectsOfType<Clickable2D>();
        // Reopening after 0.22 s keeps the blur and leaves swiping and every clickable off.
        Do("FeedbackManager.DisableCarnet", "wait 0.22", "FeedbackManager.EnableCarnet");
        Assert.True(Blur);
        Assert.False(swipe.CanInteract);
        Assert.All(clickables, c => Assert.False(c.ClickEnabled));
        // Closing again: after 0.18 s the blur is gone and clicks are back, but swiping returns
        // only after a further 0.04 s.
        Do("FeedbackManager.DisableCarnet", "wait 0.18");
        Assert.False(Blur);
        Assert.All(clickables, c => Assert.True(c.ClickEnabled));
        Assert.False(swipe.CanInteract);
        Do("wait 0.04");
        Assert.True(swipe.CanInteract);
    }

    [Fact]
    public void PoseShowsTheOneAtTheIndexAndLogsItsName()
    {
        Do("load");
        Do("FeedbackManager.SetCharacterPose Lydia 1");
        Assert.Equal(new[] { false, true, false }, new[] { "Lydia 0", "Lydia 1", "Lydia 2" }.Select(Active));
        Assert.Equal(1, GameObject.Find("Lydia 1").GetComponent<Image>().color.a);
        Assert.Equal(0, GameObject.Find("Elie 1").GetComponent<Image>().color.a);
        // The log holds only the pose's name, so the call printed that line and started no sound.
        Assert.Equal("Lydia 1", log.Trim());
    }

    [Fact]
    public void PoseIndexAtOrPastTheCountShowsPoseZero()
    {
        // Each character has three poses, so index 3 is past the end and falls back to pose 0.
        Do("load", "FeedbackManager.SetCharacterPose Anon 3");
        Assert.Equal(new[] { true, false, false }, new[] { "Anon 0", "Anon 1", "Anon 2" }.Select(Active));
        Assert.Equal(1, GameObject.Find("Anon 0").GetComponent<Image>().color.a);
    }

    [Fact]
    public void NotebookPagesFillAndTheChosenTabSwapsWithTheSelectedOne()
    {
        // Cho's thumbnail and content become full; the object slot stays empty until SetObject,
        // and other pages are untouched.
        Do("load", "FeedbackManager.SetContent Cho");
        Assert.Equal(new[] { false, true, false, true, true, false },
            new[] { "ThumbnailEmpty", "ThumbnailFull", "ContentEmpty", "ContentFull", "ObjectEmpty", "ObjectFull" }.Select(p => Active("Cho " + p)));
        Assert.True(Active("Elie ContentEmpty"));
        Do("FeedbackManager.SetObject Cho");
        Assert.False(Active("Cho ObjectEmpty"));
        Assert.True(Active("Cho ObjectFull"));

        Do("FeedbackManager.SetOngletCarnet Relation");
        // The chosen tab moves under Selected, and the previously selected Map joins the end of
        // Unselected, after Hypothese.
        Assert.Equal("Relation", Assert.Single(GameObject.Find("Selected").transform.Cast<Transform>()).gameObject.name);
        Assert.Equal(new[] { "Hypothese", "Map" }, GameObject.Find("Unselected").transform.Cast<Transform>().Select(t => t.gameObject.name));
    }
}
