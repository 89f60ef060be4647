/*
 * Pushes a 2D rigidbody sideways in random bursts: the Start coroutine switches the force on for 3
 * to 4 seconds after short pauses, and FixedUpdate applies it.
 */
using UnityEngine;
using System.Collections;

public class BoxSript : MonoBehaviour
{
    private bool isForce=false;
    private bool started=false;
    private Vector2 tempPos;
    [SerializeField]
    private float forceVectorX=-100f;

    // Use this for initialization
    IEnumerator Start ()
    {
        started = true;
        yield return new WaitForEndOfFrame();
        // Captured once, so the force keeps acting at this fixed world point, 10 units right of
        // the start.
        tempPos = transform.position;
        tempPos.x += 10;
        while (true)
        {
            isForce = false;
            yield return new WaitForSeconds(Random.Range(0.1f, 0.5f));
            isForce = true;
            yield return new WaitForSeconds(Random.Range(3f, 4f));
        }
    }
    void OnEnable()
    {
        // Skipped on the first enable, which runs before Start; later enables restart the cycle.
        if (started)
        {
            StopAllCoroutines();
            StartCoroutine(Start());
        }
    }

    void FixedUpdate()
    {
        if (isForce)
        {
            
            Vector2 force = new Vector2();
            // Jitters by one percent: -100 gives -101 to -99.
            force.x=Random.Range(forceVectorX-forceVectorX*1f/100,forceVectorX+forceVectorX*1f/100);
            GetComponent<Rigidbody2D>().AddForceAtPosition(force, tempPos, ForceMode2D.Force);
         }
    }
}
