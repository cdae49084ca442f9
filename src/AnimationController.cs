/*
 * Runs a playback bar whose visibility follows SetPlayBarState messages, and forwards pause,
 * resume and slider drags to SingleRecketCtrl while tracking whether playback is running.
 */
using UnityEngine;

public class AnimationController: MonoBehaviour {
    public GameObject PlayBarObj;
    //播放控制条
    public SingleRecketController SingleRecketCtrl;

    public UISlider Scroller;
    ////播放总时长
    public float AniamtionTotalTime = 1;
    public SingleRecketPlayPauseBtn PlayPausebtn;

    void Awake() {
        Messenger.AddListener<bool>("SetPlayBarState", SetPlayBarState);
    }

    void OnDestroy() {
        try {
            Messenger.RemoveListener<bool>("SetPlayBarState", SetPlayBarState);
        } catch {
        }
    }

    private bool isPlaying = false;
    public bool IsPlaying
    {
        get
        {
            return isPlaying;
        }
    }

    public void Init() {
        Scroller.value = 0;
        // Starts in the playing state with the slider at 0; Play only moves the slider value and
        // calls nothing else.
        isPlaying = true;
        PlayPausebtn.SetState(false);
        Play(0);
    }

    public void OnScrollBarMove(float _value) {
        // Drags are forwarded only while paused; during playback, slider changes are ignored here.
        if (isPlaying)
            return;
        PlayPausebtn.SetState(true);
        isPlaying = false;
        SingleRecketCtrl.CustomDragPlay(_value);
    }

    public void Play(float _progress = 0) {
        Scroller.value = _progress;
    }

    public void PlayOrPause(bool _play) {
        // Passing false pauses through AnimPaused and true resumes through OnPauseResumed, and the
        // button is set to the opposite of _play.
        isPlaying = _play;
        PlayPausebtn.SetState(!isPlaying);
        if(!_play)
        {
            SingleRecketCtrl.AnimPaused();
        }
        else
        {
            SingleRecketCtrl.OnPauseResumed();
        }
    }
    //不是加载到请客阶段的时候,不让拖拉控制播放
    void SetPlayBarState(bool _show) {
        PlayBarObj.SetActive(_show);
    }
}
