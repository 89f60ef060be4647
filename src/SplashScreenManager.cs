/*
 * Shows the splash logo and then loads the scene at build index 1. It waits one frame, shows the
 * logo for two seconds, then gives the hide animation a quarter second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashScreenManager : MonoBehaviour {
	[SerializeField] Animator ITDivisionNorladorLogoAnim;

	void Awake() {
		
	}
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForEndOfFrame();
		ITDivisionNorladorLogoAnim.SetTrigger ("Show");
		yield return new WaitForSeconds (2f);
		ITDivisionNorladorLogoAnim.SetTrigger ("Hide");
		yield return new WaitForSeconds (0.25f);
		SceneManager.LoadScene (1);
	}
}
