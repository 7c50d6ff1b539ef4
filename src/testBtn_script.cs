using UnityEngine;

/// <summary>
/// The player menu's troop buttons. Each button's onClick calls selectTroop with its grade 1-6.
/// </summary>
public class testBtn_script : MonoBehaviour
{
    public static bool placingMode, onButton, click;
    public static int placingTroop;

    public void selectTroop(int grade)
    {
        placingTroop = grade;
        placingMode = true;
        onButton = true;
        click = true;
    }
}
