using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

/// <summary>
/// - 처음 로그램을 할때 gpgs login이 되어있는가 체크 하고 로그인 창을 띄운다.
/// - start 버튼은 SOA_Shooter 씬을 호출한다.
/// </summary>
public class SNSceneTitle : SNSceneBase {
	#region Variable
	/// <summary>
	/// Sent as the app_id query parameter of every Facebook share dialog URL built below.
	/// </summary>
	private const string FACEBOOK_APP_ID="YOUR_FACEBOOK_APP_ID";
	private const string FACEBOOK_URL="http://www.facebook.com/dialog/feed";
	private const string TWITTER_ADDRESS="http://twitter.com/intent/tweet";
	/// <summary>
	/// Twitter share endpoint that already ends in "?url=".
	/// </summary>
	private const string TWITTER_ADDRESS1="http://twitter.com/share?url=";

    public GameObject m_imgPush_login;
    public GameObject m_imgGame_start;

	public Animator m_gamestart_ani;
	#endregion
	#region UnityCall
	// Use this for initialization
	void Start () {
		// Forces an 800x480 fullscreen resolution, so the screen-space touch thresholds used
		// elsewhere assume this size.
		Screen.SetResolution(800, 480, true);
		// 광고 초기화
		Singleton<SNGp>.GetInstance.InitializeGPGS();
		Singleton<SNGp>.GetInstance.onLoginSuccess = _onGPGSLoginSuccess;
		Singleton<SNGp>.GetInstance.onLoginFailure = _onGPGSLoginFailure;
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		// An already authenticated session skips the login prompt and shows the start button
		// straight away.
		if (Singleton<SNGp>.GetInstance.GetAuthentiacted()) 
		{
			// OnBtnClickStart reads this flag, so it has to be set here or a first tap would start
			// a login instead of the game.
			Singleton<SNGp>.GetInstance.bLogin = true;
            m_imgPush_login.SetActive(false);
            m_imgGame_start.SetActive(true);
		}
		else
		{
            m_imgPush_login.SetActive(true);
            m_imgGame_start.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 유저 닉네임 셋팅.
    /// </summary>
    void SettingUser()
    {
        string name = Singleton<SNGp>.GetInstance.GetNameGPGS();
        SNLog.Log(name);
    }

	/**
	 * This func perform function call to Android
	 * To use this, need UnityPlayerActivity.java functio
	 */
	private void CallAndroidJavaObject(string funcName)
	{
		// Runs only on Android, because AndroidJavaClass needs the Java runtime of the Unity
		// player activity.
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		// The method named by funcName must exist on the current activity, or the Java call fails.
		obj_Activity.Call (funcName);
	}
    /// <summary>
    /// Swaps the login prompt for the start button, the same visible state Start sets for an
    /// authenticated user.
    /// </summary>
    public void ChangeLogin()
    {
        m_imgPush_login.SetActive(false);
        m_imgGame_start.SetActive(true);
    }
    IEnumerator DelayMoveApp()
    {
        // The half-second wait lets the "Game_Start_click" animation play before the scene is
        // replaced.
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("SOA_Shooter");
        StopCoroutine(DelayMoveApp());
    }
    #endregion

    #region UIEventFunc
    /// <summary>
	/// start 버튼 누르면 SOA_Shooter 씬으로 이동한다.
	/// </summary>
	public void OnBtnClickStart()
	{
		// While not logged in, the start button only asks for a login and never loads the game
		// scene.
		if (!Singleton<SNGp>.GetInstance.bLogin) 
		{
			Singleton<SNGp>.GetInstance.LoginGPGS ();
		}
		else
		{
            m_gamestart_ani.Play("Game_Start_click");
            StartCoroutine(DelayMoveApp());
			
		}
	}

	public void OnBtnClickFacebook()
	{	//사이트, 이름, 구매했다, 입력메시지, 이미지, 리디렉션사이트.
        ShareToFacebook("http://203.0.113.10/~ngix_http/SN_PRJ/WORK_FD/Release/___Redirect.php", "액션슈팅!", "bramemex", "<<'요즘'>>",
            "http://203.0.113.10/~SN_NEWS/256.png", "http://www.facebook.com");
	}

	public static void ShareToFacebook(string linkParameter,string nameParameter,string captionParameter,
		string descriptionParameter,string pictureParameter,string redirectParameter)
	{
		Application.OpenURL (FACEBOOK_URL + "?app_id=" + FACEBOOK_APP_ID +
			"&display=popup&name=" + WWW.EscapeURL (nameParameter) +
			"&caption=" + WWW.EscapeURL (captionParameter) +
			"&description=" + WWW.EscapeURL (descriptionParameter) +
			"&picture=" + WWW.EscapeURL (pictureParameter) +
			"&link=" + WWW.EscapeURL (linkParameter) +
			"&redirect_uri=" + WWW.EscapeURL (redirectParameter));
	}
	public void OnBtnClickTwiter()
	{
		Debug.Log ("twiter btn click");
		Application.OpenURL (TWITTER_ADDRESS + "?text=" + WWW.EscapeURL ("test test") +
			"&amp;lang=" + WWW.EscapeURL ("kor"));
	}
	#endregion

	#region Google Play service Listener
	/// <summary>
	/// gpgs로그인에 성공할시 실행된다.
	/// </summary>
	/// <param name="jsonString">Json string.</param>
	private void _onGPGSLoginSuccess(string jsonString)
	{
		ChangeLogin();
		SettingUser();
	}

	/// <summary>
	/// gpgs로그인에 실패할시 실행된다.
	/// </summary>
	/// <param name="jsonString">Json string.</param>
	private void _onGPGSLoginFailure(string jsonString)
	{

	}
	#endregion
}
