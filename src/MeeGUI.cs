/*
 * Builds one HUD line from a unit's values when updateGUI is called, and prints it as a label on
 * every GUI pass. The attack and move notes are added only when their flags are true.
 */
using UnityEngine;

public class MeeGUI : MonoBehaviour
{
    private string text;

    public void updateGUI(UnitController.UnitType type, UnitController.Player player, int hpCurrent, int hpMax, int damageMin, int damageMax, int actionPointsCurrent, int actionPointsMax, bool attackPossible, bool movePossible)
    {
        text = $"{player} {type} HP {hpCurrent}/{hpMax} damage {damageMin}-{damageMax} AP {actionPointsCurrent}/{actionPointsMax}"
            + (attackPossible ? " attack possible" : "") + (movePossible ? " move possible" : "");
    }

    void OnGUI()
    {
        GUILayout.Label(text);
    }
}
