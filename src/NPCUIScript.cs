using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Speech bubble over an NPC. Each call shows the bubble with the given text and hides it again
/// after a short while, so a caller that repeats the call (StoryNPCScript) makes it pop up again.
/// </summary>
public class NPCUIScript : MonoBehaviour {

	[SerializeField]
	private GameObject bubbleChatObj;
	[SerializeField]
	private Text bubbleChatText;

	private IEnumerator enumHideBubbleChat;

	void Start() {
		bubbleChatObj.SetActive (false);
	}

	/// <summary>
	/// A new text restarts the hide timer, so the bubble always stays up for the full time.
	/// </summary>
	public void ShowBubblechat(string _text) {
		if (enumHideBubbleChat != null) {
			StopCoroutine (enumHideBubbleChat);
		}

		bubbleChatText.text = _text;
		bubbleChatObj.SetActive (true);

		enumHideBubbleChat = IeHideBubbleChat ();
		StartCoroutine (enumHideBubbleChat);
	}

	IEnumerator IeHideBubbleChat() {
		yield return new WaitForSeconds (2f);
		bubbleChatObj.SetActive (false);
	}
}
