/*
 * Acts as a single persistent receiver that turns string-argument calls into typed Messenger
 * broadcasts, so senders need no reference to the listeners. Pipe-separated arguments such as
 * "3|7" are split and parsed with int.Parse before broadcasting, and "true"/"false" strings become
 * bools. The last practice data string is kept in the static PraticeData until a return-to-main or
 * return-to-single call clears it. Two UI buttons are wired in Awake to broadcast unit changes 0
 * and 1.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MsgReceiver : MonoBehaviour {
    public static MsgReceiver Instance;
    public static string PraticeData = string.Empty;
    public Button unitBtn;
    public Button unitBtn2;
    
    void Awake() {
       
        // The first instance survives scene loads and becomes Instance; any later copy destroys
        // its own GameObject, so Instance keeps pointing at the first.
        if (Instance != null) {
            Destroy(this.gameObject);
        } else {
            DontDestroyOnLoad(this.gameObject);
            Instance = this;
        }

        // Each lambda captures a fixed index, so unitBtn always sends unit 0 and unitBtn2 unit 1.
        unitBtn.onClick.AddListener(() => { ChangeUnit(0); });
        unitBtn2.onClick.AddListener(() => { ChangeUnit(1); });

    }


    public void ChangeUnit(int index) {
        Messenger.Broadcast<int>("ChangeShowUnit", index);
    }

    //动画播放进度
    public void U3dPlayAnimation(string _data) {
        // For "2|15" this broadcasts PlayAnim with type 2 and offset 15; input with no '|' is
        // ignored, parts past the second are dropped, and a non-numeric part makes int.Parse
        // throw.
        string[] arr = _data.Split('|');
        if (arr.Length > 1) {
            int type = int.Parse(arr[0]);
            int offset = int.Parse(arr[1]);
            playAnimation(type, offset);
        }
    }

    private void playAnimation(int _type, int _offset) {
        Messenger.Broadcast<int, int>("PlayAnim", _type, _offset);
    }

    private void ShowDemoPlay() {
        Messenger.Broadcast("PlayDemoAction");
    }

    //绘制关键点,分三次
    private void SetKeyPoint(string point_info) {

        // Uses the same "index|stage" format, so "4|2" gives DrawKeyPoint index 4 and stage 2.
        string[] arr = point_info.Split('|');
        if (arr.Length > 1) {
            int index = int.Parse(arr[0]);
            int stage = int.Parse(arr[1]);
            Messenger.Broadcast<int, int>("DrawKeyPoint", index, stage);
        }

    }
    //设置2D角度
    private void ShowAngel(string _data) {
        int angle = int.Parse(_data);
        Messenger.Broadcast<int>("Draw2DAngel", angle);
    }

    /// <summary>
    ///  分段播放
    /// </summary>
    /// <param name="_data"></param>
    private void SetPlayRange(string _data) {
        // The part count isn't checked here, so a string without '|' throws
        // IndexOutOfRangeException at slip_arr[1] before any broadcast.
        string[] slip_arr = _data.Split('|');
        int s_index = int.Parse(slip_arr[0]);
        int e_index = int.Parse(slip_arr[1]);
        Messenger.Broadcast<int, int>("PartPlay", s_index, e_index);
    }

    /// <summary>
    ///  内置分段播放时,设置为慢动作
    /// </summary>
	private void SetSlowState() {
        Messenger.Broadcast("SlowSet");
    }
    /// <summary>
    ///  内置分段播放时,设置为循环
    /// </summary>
    private void SetRepeatState() {
        Messenger.Broadcast("RepeatSet");
    }

    void Start() {
    }

    public void TestGetPraticeData() {
        // Feeds fixed sample practice JSON through U3dGetPracticeData, so PraticeData is set and
        // GetPraticeData is broadcast just as for real input.
        this.U3dGetPracticeData("{\"data\":[{\"q1\":-0.31,\"q2\":-0.33,\"q3\":0.39,\"q4\":-0.79,\"ax\":1,\"ay\":4,\"az\":14},{\"q1\":-0.31,\"q2\":-0.33,\"q3\":0.39,\"q4\":-0.79,\"ax\":1,\"ay\":4,\"az\":14},{\"q1\":-0.31,\"q2\":-0.33,\"q3\":0.39,\"q4\":-0.78,\"ax\":3,\"ay\":4,\"az\":21},{\"q1\":-0.32,\"q2\":-0.33,\"q3\":0.41,\"q4\":-0.78,\"ax\":2,\"ay\":7,\"az\":27},{\"q1\":-0.33,\"q2\":-0.33,\"q3\":0.42,\"q4\":-0.76,\"ax\":0,\"ay\":16,\"az\":29},{\"q1\":-0.35,\"q2\":-0.33,\"q3\":0.45,\"q4\":-0.74,\"ax\":-4,\"ay\":24,\"az\":26},{\"q1\":-0.38,\"q2\":-0.33,\"q3\":0.49,\"q4\":-0.69,\"ax\":-7,\"ay\":29,\"az\":18},{\"q1\":-0.42,\"q2\":-0.33,\"q3\":0.55,\"q4\":-0.63,\"ax\":-9,\"ay\":33,\"az\":7},{\"q1\":-0.44,\"q2\":-0.32,\"q3\":0.62,\"q4\":-0.54,\"ax\":-8,\"ay\":40,\"az\":-4},{\"q1\":-0.45,\"q2\":-0.3,\"q3\":0.7,\"q4\":-0.44,\"ax\":-8,\"ay\":40,\"az\":-17},{\"q1\":-0.46,\"q2\":-0.27,\"q3\":0.78,\"q4\":-0.3,\"ax\":-7,\"ay\":41,\"az\":-27},{\"q1\":-0.44,\"q2\":-0.21,\"q3\":0.84,\"q4\":-0.16,\"ax\":-6,\"ay\":43,\"az\":-31},{\"q1\":-0.42,\"q2\":-0.14,\"q3\":0.89,\"q4\":-0.01,\"ax\":-2,\"ay\":33,\"az\":-33},{\"q1\":-0.4,\"q2\":-0.05,\"q3\":0.9,\"q4\":0.11,\"ax\":1,\"ay\":11,\"az\":-21},{\"q1\":-0.39,\"q2\":0.05,\"q3\":0.88,\"q4\":0.21,\"ax\":2,\"ay\":8,\"az\":-8},{\"q1\":-0.41,\"q2\":0.17,\"q3\":0.84,\"q4\":0.28,\"ax\":-3,\"ay\":5,\"az\":-7},{\"q1\":-0.43,\"q2\":0.26,\"q3\":0.78,\"q4\":0.34,\"ax\":-15,\"ay\":4,\"az\":-3},{\"q1\":-0.44,\"q2\":0.31,\"q3\":0.73,\"q4\":0.39,\"ax\":-21,\"ay\":5,\"az\":0},{\"q1\":-0.45,\"q2\":0.33,\"q3\":0.69,\"q4\":0.44,\"ax\":-18,\"ay\":7,\"az\":1},{\"q1\":-0.45,\"q2\":0.34,\"q3\":0.66,\"q4\":0.47,\"ax\":-14,\"ay\":5,\"az\":2},{\"q1\":-0.44,\"q2\":0.34,\"q3\":0.64,\"q4\":0.5,\"ax\":-11,\"ay\":3,\"az\":3},{\"q1\":-0.43,\"q2\":0.34,\"q3\":0.64,\"q4\":0.52,\"ax\":-7,\"ay\":0,\"az\":3},{\"q1\":-0.41,\"q2\":0.32,\"q3\":0.65,\"q4\":0.54,\"ax\":-2,\"ay\":-1,\"az\":3},{\"q1\":-0.38,\"q2\":0.3,\"q3\":0.66,\"q4\":0.55,\"ax\":0,\"ay\":2,\"az\":2}]}");
    }

    public void TestReturnToMain() {
        U3dReturnToMain();
    }

    public void U3dGetPracticeData(string _data) {
        // Stored before broadcasting, so a listener reading PraticeData during the broadcast sees
        // the new value.
        PraticeData = _data;
        Messenger.Broadcast<string>("GetPraticeData", _data);
    }

    public void U3dReturnToMain() {
        // Only clears the cached data; no message is broadcast.
        PraticeData = string.Empty;
    }

    public void U3dReturnToSingle() {
        PraticeData = string.Empty;
    }

    //翻转手
    public void U3dSwitchHand() {
        Messenger.Broadcast("SwitchHand");
    }
    ////翻转左,右,上
    public void U3dSwitchDirction() {
        Messenger.Broadcast("SwitchDirction");
    }

    //慢速动作
    public void U3dSlowAction() {
        Messenger.Broadcast("SingleReceketSlowAction");
    }

    //设置相机看向的位置
    private void SetCameraView(string _data) {
        // float.Parse uses the current culture, so "0.5" can fail to parse where the decimal
        // separator is a comma.
        float _view = float.Parse(_data);
        Messenger.Broadcast<float>("SetCameraView", _view);
    }

    private void U3dTrailWindowShow(string _data) {
        // Equals is case-sensitive: only exactly "true" shows the page, while "True" or any other
        // text hides it; a null argument throws.
        if (_data.Equals("true")) {
            Messenger.Broadcast<bool>("TrailSelecterPageShow", true);
        } else {
            Messenger.Broadcast<bool>("TrailSelecterPageShow", false);
        }
    }

    //设置细线速度颜色区间
    private void U3dSetTrailSpeedColor(string _data) {
        Messenger.Broadcast<string>("SetTrailSpeedColor", _data);
    }
    //调整显示时的最高速度
    private void U3dSetTrailMaxSpeed(string max_speed_str) {
        int max_speed = int.Parse(max_speed_str);
        Messenger.Broadcast<int>("SetTrailMaxSpeed", max_speed);
    }

    //是否显示关键帧标志
    public void U3dSingleShowKeyPoint(string _show) {
        if (_show.Equals("true")) {
            Messenger.Broadcast<bool>("SingleSetShowKeyPoints", true);
        } else {
            Messenger.Broadcast<bool>("SingleSetShowKeyPoints", false);
        }

    }

    ///显示关键点角度
    public void U3dSingleShowHeightAngle(string str_index) {
        int _index = int.Parse(str_index);
        Messenger.Broadcast<int>("SingleShowHeightestPointAngel", _index);
    }

    public void U3dSetLanguage(string _language) {
        int language = int.Parse(_language);
        // Saved in SystemSetting before the broadcast, so listeners that read SystemLanguage get
        // the new value.
        SystemSetting.SystemLanguage = language;
        Messenger.Broadcast<int>("SetAppLanguage", language);
    }

    public void U3dSetPlayBarState(string _show) {
        // AnimationController listens for SetPlayBarState and shows or hides its bar with the
        // resulting bool; the same exact "true" match applies.
        if (_show.Equals("true")) {
            Messenger.Broadcast<bool>("SetPlayBarState", true);
        } else {
            Messenger.Broadcast<bool>("SetPlayBarState", false);
        }
    }



}
