/*
 * Holds an inspector-set kind and type string for an interact area and exposes both read-only.
 */
using UnityEngine;

public class InteractAreaScript : MonoBehaviour
{
    // set npc object interact area
    [SerializeField]
    private string interactKind;
    [SerializeField]
    private string interactType;

    // get
    public string InteractKind { get { return interactKind; } }
    public string InteractType { get { return interactType; } }
}
