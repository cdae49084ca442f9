using UnityEngine;

/// <summary>
/// Holds the racket's Animator: pausing stops time (CameraRotate turns on unscaled time, so dragging
/// still works), and a slider drag shows the swing at that progress.
/// </summary>
public class SingleRecketController : MonoBehaviour {
    public Animator RecketAnimator;

    public void AnimPaused() {
        Time.timeScale = 0;
    }

    public void OnPauseResumed() {
        Time.timeScale = 1;
    }

    public void CustomDragPlay(float _progress) {
        // Hash 0 plays the current state from that normalized time.
        RecketAnimator.Play(0, 0, _progress);
    }
}
