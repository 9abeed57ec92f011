// What the Unity editor's scene and player would do
using UnityEngine;
using static UnitController.Player;
using static UnitController.UnitType;

public static class Game
{
    public static void Build()
    {
        // Build runs again for every test, so the shared scene list is emptied first, and playing
        // is switched on because Main's loop checks it on every line.
        GameObject.scene.Clear();
        Application.isPlaying = true;
        new GameObject("MeeGUI").AddComponent<MeeGUI>();
        new GameObject("Hidemouse").AddComponent<Hidemouse>();
        // Sixteen fields in a four by four grid: column i % 4 and row i / 4, so i = 6 gives field
        // (2, 1), and the Hex keeps the same numbers as its position.
        for (int i = 0; i < 16; i++)
        {
            Hex hex = Body("Hex", "feld", i % 4, i / 4, 0).AddComponent<Hex>();
            hex.x = i % 4;
            hex.y = i / 4;
        }
        UnitController bear = Unit(Bear, Player1, 1, 0);
        Unit(Wolf, Player1, 2, 0).SetNewTurn();
        Unit(Lin, Player2, 1, 3);
        Unit(Fish, Player2, 2, 3);
        // The Bear is handled last so that it ends as the active unit, after Unit has called
        // setMeInActive on every new unit.
        bear.SetNewTurn();
        bear.setMeActive();
    }

    static UnitController Unit(UnitController.UnitType type, UnitController.Player player, int x, int y)
    {
        GameObject body = Body(type.ToString(), "unit", x, y, 0.5f);
        body.AddComponent<AudioSource>();
        UnitController unit = body.AddComponent<UnitController>();
        unit.type = type;
        unit.player = player;
        unit._myCamera = new GameObject("Camera").AddComponent<Camera>();
        Transform eye = unit._myCamera.transform;
        eye.SetParent(body.transform, false);
        eye.localPosition = Vector3.up * 0.3f; //inside its unit's collider
        eye.localEulerAngles = Vector3.up * (int)player * 180; //Player2 faces Player1
        unit.SetInitialValues(x, y);
        unit.setMeInActive();
        return unit;
    }

    static GameObject Body(string name, string tag, int x, int y, float height)
    {
        GameObject body = new GameObject(name);
        body.tag = tag;
        body.AddComponent<SphereCollider>();
        // Odd rows shift half a field along x and rows lie 0.866 apart, so neighbours are about 1
        // apart: field (1, 1) sits at (1.5, height, 0.866), about 1 from both (1, 0) and (2, 0).
        body.transform.position = new Vector3(x + y % 2 * 0.5f, height, y * 0.866f);
        return body;
    }

    public static void Main()
    {
        Build();
        string line;
        while (Application.isPlaying && (line = System.Console.ReadLine()) != null)
        {
            // The active unit is looked up again for every line, because the buttons and the
            // frames can change which unit is active.
            UnitController active = System.Array.Find(Object.FindObjectsOfType<UnitController>(), unit => unit._IamActive);
            if (line == "next") active.nextUnit(); //the scene's two buttons
            if (line == "end") active.endTurn();
            PlayerLoop.Frame(line);
        }
    }
}
