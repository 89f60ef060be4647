/*
 * Shows floating text over the player for damage, poison damage, healing, experience and gold.
 * Each kind has its own pool of Text objects, and a warning animation is triggered separately.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUserInterface : MonoBehaviour {

	[SerializeField]
	private Text[] damageTakenText;
	[SerializeField]
	private Text[] damagePoisonTakenText;
	[SerializeField]
	private Text[] increaseHealthText;
	[SerializeField]
	private Text[] increaseExperienceText;
	[SerializeField]
	private Text[] increaseGoldText;
	[SerializeField]
	private Animator warningAnim;

	public void ShowDamageTaken(int _damage, bool isPoison) {
		if (!isPoison) {
			ChangeHealthuserInterface (damageTakenText, _damage.ToString ());
		} else {
			ChangeHealthuserInterface (damagePoisonTakenText, _damage.ToString ());
		}
	}

	public void ShowIncreaseHealth(int _amount) {
		ChangeHealthuserInterface (increaseHealthText, _amount.ToString ());
	}

	public void ShowIncreaseExperience(int _amount) {
		ChangeHealthuserInterface (increaseExperienceText, "EXP +" + _amount);
	}

	public void ShowIncreaseGold(int _amount) {
		ChangeHealthuserInterface (increaseGoldText, "Gold +" + _amount);
	}

	public void ShowWarningAnim() {
		warningAnim.SetTrigger ("IsShow");
	}

	/// <summary>
	/// Uses the first text whose animator is not in the "DamageTakenCtrl-Show" state, setting its
	/// value and triggering Show. With three texts where only the first is animating, the second is
	/// used. If every text is busy, the value is dropped.
	/// </summary>
	private void ChangeHealthuserInterface(Text[] _uiText, string _value) {
		for (int i = 0; i < _uiText.Length; i++) {
			Animator playerUIAnim = _uiText[i].GetComponent<Animator> ();

			if (!playerUIAnim.GetCurrentAnimatorStateInfo (0).IsName ("DamageTakenCtrl-Show")) {
				_uiText[i].text = _value;
				playerUIAnim.SetTrigger ("Show");
				break;
			}
		}
	}
}
