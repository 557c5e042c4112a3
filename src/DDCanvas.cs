using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The drag-and-drop canvas. SelectedUnits holds the units being dragged.
/// </summary>
public class DDCanvas : MonoBehaviour
{
    public List<DDUnit> SelectedUnits = new List<DDUnit>();
}
