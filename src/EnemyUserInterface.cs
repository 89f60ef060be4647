/*
 * Shows floating damage numbers and toggles status-effect animations for an enemy. Damage numbers
 * come from small pools of Text objects: each call takes the first text whose Animator is not in
 * the "DamageTakenCtrl-Show" state, writes the value and fires its "Show" trigger. The status
 * methods only forward a bool or a trigger to the matching Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyUserInterface : MonoBehaviour
{
    [SerializeField]
    Text[] damageTakenText;
    [SerializeField]
    Text[] criticalDamageTakenText;
    [SerializeField]
    Animator confuseAnim;
    [SerializeField]
    Animator provokeAnim;
    [SerializeField]
    Animator webAnim;
    [SerializeField]
    Animator fearAnim;

    public void ShowDamageTaken(int _damage)
    {
        // If every text in the pool is still in the Show state, the loop ends without a free slot
        // and this number is not displayed; with three texts all showing, a fourth hit is dropped.
        for (int i = 0; i < damageTakenText.Length; i++)
        {
            if (!damageTakenText[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("DamageTakenCtrl-Show"))
            {
                damageTakenText[i].text = _damage.ToString();
                damageTakenText[i].GetComponent<Animator>().SetTrigger("Show");

                break;
            }
        }
    }

    public void ShowCriticalDamageTaken(int _damage)
    {
        for (int i = 0; i < criticalDamageTakenText.Length; i++)
        {
            // Same pool rule as normal damage, but on a separate set of texts and with a "Crit "
            // prefix.
            if (!criticalDamageTakenText[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("DamageTakenCtrl-Show"))
            {
                criticalDamageTakenText[i].text = "Crit " + _damage.ToString();
                criticalDamageTakenText[i].GetComponent<Animator>().SetTrigger("Show");

                break;
            }
        }
    }

    public void ControlConfuseAnim(bool _isShow)
    {
        confuseAnim.SetBool("IsConfuse", _isShow);
    }

    /// <summary>
    /// Provoke uses a trigger rather than a bool, so it plays once per call and has no off switch
    /// here.
    /// </summary>
    public void ControlProvokeAnim()
    {
        provokeAnim.SetTrigger("IsShow");
    }

    public void ControlWebAnim(bool _isShow)
    {
        webAnim.SetBool("IsShow", _isShow);
    }

    public void ControlFearAnim(bool _isShow)
    {
        fearAnim.SetBool("IsShow", _isShow);
    }
}
