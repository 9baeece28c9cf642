using UnityEngine;

/// <summary>
/// Base for scenes; registers a ShowMessageBox listener on Awake and removes it on OnDestroy, so
/// overrides of both must call the base.
/// </summary>
public class SNSceneBase : MonoBehaviour {

	public delegate void messagebox_func (GameObject clicked);
	protected messagebox_func on_message_box_close;
	protected messagebox_func on_message_box_yes;
	protected messagebox_func on_message_box_no;

	public virtual void OnTouchDown() {
	}
	public virtual void Awake() {
		SNMessenger.AddListener<string, messagebox_func,messagebox_func>(EMessenger.ShowMessageBox, OnShowMessageBox);
	}

	public virtual void OnDestroy() {
		SNMessenger.RemoveListener<string, messagebox_func,messagebox_func>(EMessenger.ShowMessageBox, OnShowMessageBox);
	}

	void Update() {
	}

	protected GameObject show_message_box_inner(string message, messagebox_func on_close,	messagebox_func on_yes, messagebox_func on_no) {

		return null;
	}

	protected GameObject show_message_box(string message) {	
		return show_message_box_inner(message, null, null, null);
	}

	protected GameObject show_message_box(string message, messagebox_func on_close, messagebox_func on_yes, messagebox_func on_no) {
		return show_message_box_inner(message, on_close, on_yes, on_no);
	}

	/// <summary>
	/// The message's "yes" handler is passed as the close handler, and the "no" handler is dropped.
	/// </summary>
	private void OnShowMessageBox(string msg, messagebox_func on_yes, messagebox_func on_no) {
		show_message_box(msg, on_yes, null,null);
	}
}
