/*
 * Loads the scene at build index NextScene on OnClick, replacing the loaded scenes.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class SwitchSceneBtn : MonoBehaviour
{
    public int NextScene = 1;

    private void OnClick()
    {
        SwitchScene(NextScene);
    }

    public void SwitchScene(int next_scene)
    {
        SceneManager.LoadScene(next_scene);
    }
}
