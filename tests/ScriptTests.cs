/*
 * Each test checks the scripts from the outside, the way the host app and the player reach them.
 * The constructor rebuilds the scene, and the Listen helpers record every broadcast they hear in
 * `heard`, in order. Host sends text commands to the receiver, while the other tests send engine
 * and UI messages straight to named objects. Every listener a test adds is removed in Dispose,
 * because Messenger's table is static and would otherwise pass handlers on to later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FileOpt;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Messenger, MsgReceiver.Instance, the scene and Time.timeScale are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene built by HostScene; host messages and UI events go in through
/// GameObject.SendMessage, and broadcasts are heard with listeners that the test adds and removes.
/// </summary>
public class ScriptTests : IDisposable {
    private readonly HostScene scene;
    /// <summary>
    /// Holds one entry per broadcast, as the name followed by its arguments joined by spaces.
    /// String concatenation prints a bool as "True" or "False".
    /// </summary>
    private readonly List<string> heard = new List<string>();
    /// <summary>
    /// Each listener gets a matching removal, and Dispose runs them all so no handler outlives its
    /// test.
    /// </summary>
    private readonly List<Action> removals = new List<Action>();

    /// <summary>
    /// LoadScene(0) destroys every object not kept by DontDestroyOnLoad and sets the active index
    /// back to 0. Kept objects carry over into the next test. timeScale is reset because the pause
    /// test leaves it at 0.
    /// </summary>
    public ScriptTests() {
        SceneManager.LoadScene(0);
        Time.timeScale = 1;
        scene = new HostScene();
    }

    public void Dispose() {
        removals.ForEach(remove => remove());
    }

    /// <summary>
    /// The same delegate instance is both added and removed, because Delegate.Remove only drops a
    /// delegate equal to one already in the list.
    /// </summary>
    private void Listen(string name) {
        Callback heardIt = () => heard.Add(name);
        Messenger.AddListener(name, heardIt);
        removals.Add(() => Messenger.RemoveListener(name, heardIt));
    }

    /// <summary>
    /// T must match the broadcast's type exactly. Broadcast casts the stored delegate with `as`, so
    /// a mismatch is never called, and Combine throws on mixing delegate types under one name.
    /// </summary>
    private void Listen<T>(string name) {
        Callback<T> heardIt = arg => heard.Add(name + " " + arg);
        Messenger.AddListener(name, heardIt);
        removals.Add(() => Messenger.RemoveListener(name, heardIt));
    }

    private void Listen<T, U>(string name) {
        Callback<T, U> heardIt = (arg1, arg2) => heard.Add(name + " " + arg1 + " " + arg2);
        Messenger.AddListener(name, heardIt);
        removals.Add(() => Messenger.RemoveListener(name, heardIt));
    }

    /// <summary>
    /// Sends to the first object named MsgReceiver. With no data, SendMessage passes null to a
    /// method that takes a parameter.
    /// </summary>
    private static void Host(string method, string data = null) {
        GameObject.Find("MsgReceiver").SendMessage(method, data);
    }

    [Fact]
    public void FirstReceiverIsKeptAndALaterCopyDestroysItself() {
        MsgReceiver first = MsgReceiver.Instance;
        Assert.NotNull(first);
        // Loading scene 1 must leave the first receiver's object in place, because that receiver
        // kept itself.
        SceneManager.LoadScene(1);
        Assert.Same(first.gameObject, GameObject.Find("MsgReceiver"));

        // Building a new scene sends Awake to a second receiver. The test expects that copy to
        // destroy itself and leave Instance unchanged.
        GameObject copy = new HostScene().Receiver.gameObject;
        Assert.Same(first, MsgReceiver.Instance);
        // The copy is checked with Object's overloaded `==`, under which a destroyed object equals
        // null. Assert.Null would only test the reference.
        Assert.True(copy == null);
        Assert.False(first.gameObject == null);
    }

    [Fact]
    public void UnitButtonsBroadcastTheirIndex() {
        Listen<int>("ChangeShowUnit");
        // OnPointerClick invokes the button's onClick listeners. The first button is expected to
        // send index 0 and the second index 1.
        GameObject.Find("UnitBtn").SendMessage("OnPointerClick");
        GameObject.Find("UnitBtn2").SendMessage("OnPointerClick");
        Assert.Equal(new[] { "ChangeShowUnit 0", "ChangeShowUnit 1" }, heard);
    }

    [Fact]
    public void PlaybackCommandsBroadcastTypedValues() {
        Listen<int, int>("PlayAnim");
        Listen<int, int>("PartPlay");
        Listen("SlowSet");
        Listen("RepeatSet");
        Listen("PlayDemoAction");
        Listen("SingleReceketSlowAction");
        Host("U3dPlayAnimation", "2|30");
        // "5" has no "|", and the expected list holds only one PlayAnim, so a single value must
        // broadcast nothing.
        Host("U3dPlayAnimation", "5");
        Host("SetPlayRange", "10|40");
        Host("SetSlowState");
        Host("SetRepeatState");
        Host("ShowDemoPlay");
        Host("U3dSlowAction");
        Assert.Equal(new[] { "PlayAnim 2 30", "PartPlay 10 40", "SlowSet", "RepeatSet", "PlayDemoAction",
            "SingleReceketSlowAction" }, heard);
    }

    [Fact]
    public void DisplayCommandsBroadcastTypedValuesAndOnlyExactTrueIsTrue() {
        Listen<int, int>("DrawKeyPoint");
        Listen<int>("Draw2DAngel");
        Listen<float>("SetCameraView");
        Listen("SwitchHand");
        Listen("SwitchDirction");
        Listen<bool>("TrailSelecterPageShow");
        Listen<string>("SetTrailSpeedColor");
        Listen<int>("SetTrailMaxSpeed");
        Listen<bool>("SingleSetShowKeyPoints");
        Listen<int>("SingleShowHeightestPointAngel");
        Host("SetKeyPoint", "3|1");
        // As with U3dPlayAnimation, "3" without a second value must not broadcast DrawKeyPoint.
        Host("SetKeyPoint", "3");
        Host("ShowAngel", "45");
        Host("SetCameraView", "1.5");
        Host("U3dSwitchHand");
        Host("U3dSwitchDirction");
        Host("U3dTrailWindowShow", "true");
        // "True" is expected to broadcast False: only the exact lower-case text "true" counts as
        // true.
        Host("U3dTrailWindowShow", "True");
        // The speed-colour text is expected to be passed on unchanged, "|" included.
        Host("U3dSetTrailSpeedColor", "10|20");
        Host("U3dSetTrailMaxSpeed", "80");
        Host("U3dSingleShowKeyPoint", "true");
        Host("U3dSingleShowKeyPoint", "yes");
        Host("U3dSingleShowHeightAngle", "2");
        Assert.Equal(new[] { "DrawKeyPoint 3 1", "Draw2DAngel 45", "SetCameraView 1.5", "SwitchHand", "SwitchDirction",
            "TrailSelecterPageShow True", "TrailSelecterPageShow False", "SetTrailSpeedColor 10|20", "SetTrailMaxSpeed 80",
            "SingleSetShowKeyPoints True", "SingleSetShowKeyPoints False", "SingleShowHeightestPointAngel 2" }, heard);
    }

    [Fact]
    public void PracticeDataIsBroadcastAndKeptUntilAReturn() {
        Listen<string>("GetPraticeData");
        Host("U3dGetPracticeData", "{\"data\":[]}");
        // PraticeData is static, so it must survive the scene load and still hold the text it was
        // sent.
        SceneManager.LoadScene(1);
        Assert.Equal("{\"data\":[]}", MsgReceiver.PraticeData);
        Assert.Equal(new[] { "GetPraticeData {\"data\":[]}" }, heard);
        Host("U3dReturnToMain");
        Assert.Empty(MsgReceiver.PraticeData);

        // TestGetPraticeData is expected to fill PraticeData with sample data containing "q1".
        // Each return command must empty it again.
        Host("TestGetPraticeData");
        Assert.Contains("\"q1\"", MsgReceiver.PraticeData);
        Host("U3dReturnToSingle");
        Assert.Empty(MsgReceiver.PraticeData);
        Host("TestGetPraticeData");
        Host("TestReturnToMain");
        Assert.Empty(MsgReceiver.PraticeData);
    }

    [Fact]
    public void LanguageIsStoredBeforeItIsBroadcast() {
        // The listener reads SystemSetting.SystemLanguage when the broadcast arrives. "2 2"
        // therefore shows the value was stored before the broadcast was sent.
        Callback<int> heardIt = language => heard.Add(language + " " + SystemSetting.SystemLanguage);
        Messenger.AddListener("SetAppLanguage", heardIt);
        removals.Add(() => Messenger.RemoveListener("SetAppLanguage", heardIt));
        Host("U3dSetLanguage", "2");
        Assert.Equal(new[] { "2 2" }, heard);
    }

    [Fact]
    public void PlayBarIsShownOnExactTrueAndNoLongerListensOnceDestroyed() {
        GameObject playBar = scene.Animation.PlayBarObj;
        Host("U3dSetPlayBarState", "true");
        Assert.True(playBar.activeSelf);
        // "TRUE" is not the exact text "true", so it hides the bar.
        Host("U3dSetPlayBarState", "TRUE");
        Assert.False(playBar.activeSelf);
        // The scene load destroys the controller's object. The test keeps its own reference to the
        // bar and expects later messages to leave it hidden.
        SceneManager.LoadScene(1);
        Host("U3dSetPlayBarState", "true");
        Assert.False(playBar.activeSelf);
    }

    [Fact]
    public void PlayPauseTogglesTimeAndIconsAndTheSliderOnlyDrivesAPausedSwing() {
        GameObject animation = GameObject.Find("AnimationController");
        GameObject playPause = GameObject.Find("PlayPauseBtn");
        // Play is expected to move the slider to its argument. Init is expected to reset the
        // slider to 0, start playing and show the pause icon.
        animation.SendMessage("Play", 0.4f);
        Assert.Equal(0.4f, scene.Animation.Scroller.value);
        animation.SendMessage("Init");
        Assert.Equal(0, scene.Animation.Scroller.value);
        Assert.True(scene.Animation.IsPlaying);
        Assert.True(scene.PlayPauseBtn.PauseIcon.activeSelf);
        Assert.False(scene.PlayPauseBtn.PlayIcon.activeSelf);
        // While the swing plays, a slider move must leave the Animator's time at 0.
        animation.SendMessage("OnScrollBarMove", 0.5f);
        Assert.Equal(0, scene.Racket.normalizedTime);

        // A click while playing is expected to pause, set timeScale to 0 and show the play icon.
        // The same slider move at 0.5 then sets the swing's normalized time to 0.5.
        playPause.SendMessage("OnClick");
        Assert.False(scene.Animation.IsPlaying);
        Assert.Equal(0, Time.timeScale);
        Assert.True(scene.PlayPauseBtn.PlayIcon.activeSelf);
        animation.SendMessage("OnScrollBarMove", 0.5f);
        Assert.Equal(0.5f, scene.Racket.normalizedTime);

        playPause.SendMessage("OnClick");
        Assert.True(scene.Animation.IsPlaying);
        Assert.Equal(1, Time.timeScale);
        Assert.True(scene.PlayPauseBtn.PauseIcon.activeSelf);
    }

    [Fact]
    public void DragTurnsTheCameraAroundThePlayerWithinTheTiltRange() {
        GameObject drag = GameObject.Find("CameraRotate");
        Transform camera = scene.Camera.transform;
        // The camera starts at (0, 0, -10) and the player at the origin. Turning it 30° about the
        // vertical axis keeps y at 0 and gives x = -10·sin 30° = -5.
        drag.SendMessage("OnDrag", new Vector2(50, 0));
        Assert.Equal(-5, camera.position.x, 3);
        Assert.Equal(0, camera.position.y, 3);
        // A large drag one way must stop at a 20° tilt, where y = -10·sin 20° ≈ -3.42. A large
        // drag the other way must stop with the camera straight above the player, where y = 10.
        drag.SendMessage("OnDrag", new Vector2(0, 1000));
        Assert.Equal(-10 * Math.Sin(20 * Math.PI / 180), camera.position.y, 3);
        drag.SendMessage("OnDrag", new Vector2(0, -5000));
        Assert.Equal(10, camera.position.y, 3);

        Vector3 top = camera.position;
        // Neither a SetCanRotate(false) drag nor a drag with the camera inactive may move it.
        // Vector3 has no overloaded equality, so the check compares every field exactly.
        drag.SendMessage("SetCanRotate", false);
        drag.SendMessage("OnDrag", new Vector2(50, 50));
        drag.SendMessage("SetCanRotate", true);
        scene.Camera.SetActive(false);
        drag.SendMessage("OnDrag", new Vector2(50, 50));
        Assert.Equal(top, camera.position);
    }

    [Fact]
    public void SceneButtonLoadsItsNextScene() {
        // The button is expected to load build index 1, which also destroys the button's own
        // object.
        GameObject.Find("SwitchSceneBtn").SendMessage("OnClick");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(GameObject.Find("SwitchSceneBtn"));
    }

    [Fact]
    public void FileStoreWritesFindsCreatesOnceAndDeletes() {
        // Deleting first lets CrateFile report true for a new file and false once the file exists.
        S_FileOpt.DeleteFile("store.txt");
        Assert.True(S_FileOpt.CrateFile("store.txt"));
        Assert.False(S_FileOpt.CrateFile("store.txt"));
        // Opening the file with FileShare.None fails if a handle from CrateFile is still open.
        new FileStream(Application.persistentDataPath + "/store.txt", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
        Assert.True(S_FileOpt.FileExist("store.txt"));
        Assert.True(S_FileOpt.WriteFile("store.txt", "swing data", true));
        // With false, "SWING" is written over the start of "swing data" without truncating it,
        // leaving "SWING data". With true, the contents are replaced.
        Assert.True(S_FileOpt.WriteFile("store.txt", "SWING", false));
        Assert.Equal("SWING data", File.ReadAllText(Application.persistentDataPath + "/store.txt"));
        Assert.True(S_FileOpt.WriteFile("store.txt", "SWING", true));
        Assert.Equal("SWING", File.ReadAllText(Application.persistentDataPath + "/store.txt"));
        Assert.True(S_FileOpt.DeleteFile("store.txt"));
        Assert.False(S_FileOpt.FileExist("store.txt"));
        Assert.False(S_FileOpt.DeleteFile("store.txt"));

        // ReadFile("note") is expected to read Resources/note.txt, found through its name without
        // the extension. A name with no file must give an empty string.
        Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "Resources"));
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "note.txt"), "kept text");
        Assert.Equal("kept text", S_FileOpt.ReadFile("note"));
        Assert.Equal(string.Empty, S_FileOpt.ReadFile("missing"));
    }

    [Fact]
    public void SdkFileReturnsAllItsLinesAndLogsAnEmptyNameOrAMissingFile() {
        File.Delete(Application.persistentDataPath + "/sdk.txt");
        SDKTools.WriteFile("sdk.txt", "first\nsecond");
        Assert.Equal("first\nsecond", SDKTools.ReadFile("sdk.txt"));

        // Debug.LogError writes to Console.Error, so the two expected errors are captured here.
        // One comes from the empty file name and one from the missing file. The finally block
        // restores the real stream.
        TextWriter console = Console.Error;
        StringWriter errors = new StringWriter();
        Console.SetError(errors);
        try {
            SDKTools.WriteFile("", "lost");
            Assert.Equal(string.Empty, SDKTools.ReadFile("missing.txt"));
        } finally {
            Console.SetError(console);
        }
        Assert.Equal(2, errors.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
    }
}
