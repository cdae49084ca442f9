using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part and no more: it builds the scene as its inspector wiring would and
/// sends Awake as the engine does; then each line of standard input, "&lt;object&gt; &lt;method&gt;
/// [&lt;argument&gt;]", is delivered with GameObject.SendMessage, as the host app's UnitySendMessage and
/// the player's taps and drags are, and one line of what the scene shows is printed.
/// </summary>
public class HostScene {
    public readonly MsgReceiver Receiver;
    public readonly AnimationController Animation;
    public readonly Animator Racket;
    public readonly SingleRecketPlayPauseBtn PlayPauseBtn;
    public readonly GameObject Camera;

    public HostScene() {
        Receiver = new GameObject("MsgReceiver").AddComponent<MsgReceiver>();
        Receiver.unitBtn = new GameObject("UnitBtn").AddComponent<Button>();
        Receiver.unitBtn2 = new GameObject("UnitBtn2").AddComponent<Button>();

        Animation = new GameObject("AnimationController").AddComponent<AnimationController>();
        Animation.PlayBarObj = new GameObject("PlayBar");
        Animation.Scroller = new GameObject("Scroller").AddComponent<UISlider>();
        GameObject racket = new GameObject("Racket");
        Racket = racket.AddComponent<Animator>();
        Animation.SingleRecketCtrl = racket.AddComponent<SingleRecketController>();
        Animation.SingleRecketCtrl.RecketAnimator = Racket;
        PlayPauseBtn = new GameObject("PlayPauseBtn").AddComponent<SingleRecketPlayPauseBtn>();
        PlayPauseBtn.PlayIcon = new GameObject("PlayIcon");
        PlayPauseBtn.PauseIcon = new GameObject("PauseIcon");
        PlayPauseBtn.AnimationCtrl = Animation;
        Animation.PlayPausebtn = PlayPauseBtn;

        Camera = new GameObject("Camera");
        Camera.transform.position = new Vector3(0, 0, -10);
        CameraRotate cameraRotate = new GameObject("CameraRotate").AddComponent<CameraRotate>();
        cameraRotate.RotateObj = Camera;
        cameraRotate.AroundObj = new GameObject("Player");
        new GameObject("SwitchSceneBtn").AddComponent<SwitchSceneBtn>();

        Receiver.gameObject.SendMessage("Awake");
        Animation.gameObject.SendMessage("Awake");
    }

    /// <summary>
    /// Messages to MsgReceiver carry their text as it is; the UI's events carry a bool, a float, or
    /// "dx,dy" for OnDrag's Vector2.
    /// </summary>
    public static void Deliver(string line) {
        string[] parts = line.Split(' ', 3);
        object argument = null;
        if (parts.Length > 2) {
            string[] xy = parts[2].Split(',');
            if (parts[0] == "MsgReceiver")
                argument = parts[2];
            else if (bool.TryParse(parts[2], out bool flag))
                argument = flag;
            else if (xy.Length == 2)
                argument = new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
            else
                argument = float.Parse(parts[2]);
        }
        GameObject.Find(parts[0])?.SendMessage(parts[1], argument);
    }

    public string Status() {
        return $"playbar={Animation.PlayBarObj.activeSelf} slider={Animation.Scroller.value} playing={Animation.IsPlaying}"
            + $" timeScale={Time.timeScale} swing={Racket.normalizedTime} camera={Camera.transform.position}"
            + $" language={SystemSetting.SystemLanguage} scene={SceneManager.GetActiveScene().buildIndex}"
            + $" practiceData={MsgReceiver.PraticeData.Length}";
    }

    static void Main() {
        HostScene scene = new HostScene();
        for (string line; (line = Console.ReadLine()) != null; ) {
            Deliver(line);
            Console.WriteLine(scene.Status());
        }
    }
}
