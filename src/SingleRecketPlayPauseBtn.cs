using UnityEngine;

/// <summary>
/// The play bar's play/pause button: shows the play icon while paused and the pause icon while
/// playing, and a click toggles playback.
/// </summary>
public class SingleRecketPlayPauseBtn : MonoBehaviour {
    public GameObject PlayIcon;
    public GameObject PauseIcon;
    public AnimationController AnimationCtrl;

    public void SetState(bool _paused) {
        PlayIcon.SetActive(_paused);
        PauseIcon.SetActive(!_paused);
    }

    private void OnClick() {
        AnimationCtrl.PlayOrPause(!AnimationCtrl.IsPlaying);
    }
}
