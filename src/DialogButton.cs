using UnityEngine;

/// <summary>
/// A touch button. Raises TouchDown_Click_Event and TouchUp_Click_Event with its own gameObject
/// when the engine sends OnMouseDown and OnMouseUp.
/// </summary>
public class DialogButton : MonoBehaviour
{
	public delegate void ClickEvent(GameObject Sender);
	public event ClickEvent TouchDown_Click_Event;
	public event ClickEvent TouchUp_Click_Event;

	void OnMouseDown()
	{
		if (TouchDown_Click_Event != null) {
			TouchDown_Click_Event(gameObject);
		}
	}

	void OnMouseUp()
	{
		if (TouchUp_Click_Event != null) {
			TouchUp_Click_Event(gameObject);
		}
	}
}
