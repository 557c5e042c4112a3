using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Something units are dropped into: a pile, or a card that others stack on. A drop moves each
/// selected unit that is being dragged and whose tag is listed under this one, as its last child,
/// together with the units that lie on it.
/// </summary>
public class DDVessel : MonoBehaviour, IDropHandler
{
    public List<string> dropInEnabledTags = new List<string>();

    public void OnDrop(PointerEventData eventData)
    {
        foreach (DDUnit unit in FindObjectOfType<DDCanvas>().SelectedUnits)
        {
            if (unit.IsBeingDragged && dropInEnabledTags.Contains(unit.tag))
            {
                unit.transform.SetParent(transform);
            }
        }
    }
}
