// The scenes, built in code as the editor's scenes would hold them, with what each script looks up.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("SOA_Splash", Splash);
		Engine.RegisterScene("SOA_Title", Title);
		Engine.RegisterScene("SOA_Shooter", Shooter);
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Camera MainCamera(string name)
	{
		GameObject go = Obj(name, null, 0, 1, -10);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	/// <summary>The splash's background stands at the alpha where its fade ends: the stand-in plays no fade.</summary>
	static void Splash()
	{
		MainCamera("Main Camera");
		Image background = Obj("Background").AddComponent<Image>();
		background.color = new Color(0, 0, 0, 1);
		Obj("Splash").AddComponent<SNSceneSplash>().background = background;
	}

	static void Title()
	{
		MainCamera("Main Camera");
		GameObject title = Obj("Title");
		SNSceneTitle scene = title.AddComponent<SNSceneTitle>();
		scene.m_imgPush_login = Obj("PushLogin", title);
		scene.m_imgGame_start = Obj("GameStart", title);
		scene.m_gamestart_ani = scene.m_imgGame_start.AddComponent<Animator>();
		GameObject canvas = Obj("TitleCanvas");
		canvas.AddComponent<PauseMgr>().m_TitleCanvas = canvas;
	}

	static void Shooter()
	{
	}
}
