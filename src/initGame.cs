using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The players' state, shared by every script: index 0 is the player at the mouse, 1 the AI.
/// </summary>
public class initGame : MonoBehaviour
{
    public static List<int> money = new List<int> { 100, 100 };
    public static List<int> income = new List<int> { 10, 10 };
    public static List<GameObject> colorAssign = new List<GameObject>();

    /// <summary>
    /// The HTML colour string of the player that owns the tile last added to colorAssign.
    /// </summary>
    public static string assignProperPlayerColor()
    {
        switch (colorAssign[colorAssign.Count - 1].tag)
        {
            case "playerTile": return "#0000FF";
            case "AITile": return "#FF0000";
            default: return "";
        }
    }
}
