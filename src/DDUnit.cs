using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A draggable unit, such as a card whose tag is its name ("hearts-5"). A drag that begins on a
/// unit that can be dragged makes it the canvas's only selected unit until the drag ends.
/// </summary>
public class DDUnit : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public bool canDrag;
    public bool canSelect;
    public bool IsBeingDragged;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!canDrag)
        {
            return;
        }
        DDCanvas canvas = FindObjectOfType<DDCanvas>();
        canvas.SelectedUnits.Clear();
        canvas.SelectedUnits.Add(this);
        IsBeingDragged = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        IsBeingDragged = false;
        FindObjectOfType<DDCanvas>().SelectedUnits.Clear();
    }
}
