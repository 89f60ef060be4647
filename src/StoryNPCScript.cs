/*
 * Drives a story NPC's animator and footstep sound from its NavMeshAgent velocity, and can show a
 * repeating chat bubble. Each physics step converts the agent velocity to local space and maps it
 * to the animator's BackwardForward and LeftRight integers. Footsteps play while either axis is
 * moving. ShowBubbleChat starts a coroutine that keeps asking the NPC UI to show the text until
 * StopBubbleChat ends it.
 */
using UnityEngine;
using System.Collections;

public class StoryNPCScript : MonoBehaviour {
	[SerializeField] Animator npcAnim;
	[SerializeField] NPCUIScript uiManager;

	IEnumerator enumShowBubbleChat;

	[SerializeField] AudioSource audioSrcFootstep;
	public AudioSource AudioSrcFootstep { get { return audioSrcFootstep; } }

	void Start() {
		// The agent moves the NPC but does not rotate it.
		GetComponent<UnityEngine.AI.NavMeshAgent> ().updateRotation = false;
	}
	void FixedUpdate() {
		NPCAnimationCtrl (transform.InverseTransformVector (GetComponent<UnityEngine.AI.NavMeshAgent> ().velocity));
	}
	void PlayFootstep(bool _isPlay) {
		// Starts the clip only if it is not already playing, so it is not restarted every physics
		// step.
		if (_isPlay && !audioSrcFootstep.isPlaying) {
			audioSrcFootstep.Play ();
		} else if (!_isPlay) {
			audioSrcFootstep.Stop ();
		}
	}

	public void ShowBubbleChat(string _text) {
		// Only the latest coroutine is kept, so StopBubbleChat stops only the one started by the
		// last call.
		enumShowBubbleChat = IeShowBubbleChat (_text);
		StartCoroutine (enumShowBubbleChat);
	}
	public void StopBubbleChat() {
		if (enumShowBubbleChat != null) {
			StopCoroutine (enumShowBubbleChat);
		}
	}

	/// <summary>
	/// Reads local y for forward and backward with a 0.05 threshold, and local x for sideways with
	/// a 0.3 threshold. Example: a local velocity of (0.5, -0.1) sets MoveRight and MoveForward. At
	/// rest it sets Idle and then also NotMoveHorizontal.
	/// </summary>
	void NPCAnimationCtrl(Vector3 _moveVec) {
		bool moveHorizontal = false;
		bool moveVertical = false;

		if (_moveVec.y > 0.05f) {
			moveVertical = true;
			NPCAnimation ("MoveBackward");
		} else if (_moveVec.y < -0.05f) {
			moveVertical = true;
			NPCAnimation ("MoveForward");
		}

		if (_moveVec.x < -0.3f) {
			moveHorizontal = true;
			NPCAnimation ("MoveLeft");
		} else if (_moveVec.x > 0.3f) {
			moveHorizontal = true;
			NPCAnimation ("MoveRight");
		}

		if (!moveHorizontal&&!moveVertical) {
			NPCAnimation ("Idle");
		}

		if (!moveHorizontal) {
			NPCAnimation ("NotMoveHorizontal");
		} else if (!moveVertical) {
			NPCAnimation ("NotMoveVertical");
		}

		PlayFootstep (moveHorizontal || moveVertical);
	}
	public void NPCAnimation(string _type) {
		npcAnim.speed = 1;
		if (_type == "MoveForward") {
			npcAnim.SetInteger ("BackwardForward", 2);
		}
		else if (_type == "MoveBackward") {
			npcAnim.SetInteger ("BackwardForward", -2);
		}
		else if (_type == "MoveLeft") {
			npcAnim.SetInteger ("LeftRight", -2);
		}
		else if (_type == "MoveRight") {
			npcAnim.SetInteger ("LeftRight", 2);
		}
		else if (_type == "Idle") {
			npcAnim.SetInteger ("BackwardForward", 0);
			npcAnim.SetInteger ("LeftRight", 0);
		}
		else if (_type == "NotMoveHorizontal") {
			npcAnim.SetInteger ("LeftRight", 0);
		}
		else if (_type == "NotMoveVertical") {
			npcAnim.SetInteger ("BackwardForward", 0);
		}

		// Triggers are checked in a chain separate from the movement types.
		if (_type == "Die") {
			npcAnim.SetTrigger ("Die");
		}
		else if (_type == "Attack") {
			npcAnim.SetTrigger ("Attack");
		}
	}

	IEnumerator IeShowBubbleChat(string _text) {
		while(true) {
			// Waits a random 3 to 5 seconds before each showing. It repeats until stopped or until
			// the game object is deactivated or destroyed.
			yield return new WaitForSeconds (Random.Range (3f, 5f));
			uiManager.ShowBubblechat (_text);
		}
	}
}
