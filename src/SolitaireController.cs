using UnityEngine;

/// <summary>
/// The solitaire table: the seven table piles, the waste (its shown and its hidden cards) and the
/// four foundations under suits. Cards that lie on a card are its children.
/// </summary>
public class SolitaireController : MonoBehaviour
{
    public GameObject[] tableDecks;
    public GameObject unfoldedDeck;
    public GameObject unfoldedDeckHidden;
    public Transform suits;

    /// <summary>
    /// The deepest last descendant of t, the card on top of its stack, or t when it has no child.
    /// </summary>
    public Transform FindLastTransformInHierarchy(Transform t)
    {
        while (t.childCount > 0)
        {
            t = t.GetChild(t.childCount - 1);
        }
        return t;
    }
}
