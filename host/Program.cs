// The console host: it plays the Unity engine's part for the game's scripts in src/, and no more.
// It builds what the scene would hold, runs the frames, hands the typed mouse and button input
// to the scripts and draws the board as text after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

Canvas playerGui = new GameObject("playerGui").AddComponent<Canvas>();
playerGui.enabled = false;
testBtn_script troopButtons = new GameObject("menuButtons").AddComponent<testBtn_script>();
GameObject game = new GameObject("game");
game.AddComponent<initGame>();
game.AddComponent<generateTerrain>();
game.AddComponent<updateAviables>();

HashSet<GameObject> started = new HashSet<GameObject>();
do Frame(); while (Object.FindObjectsOfType<GameObject>().Any(g => !started.Contains(g)));
Draw();

GameObject under = null;
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float x = 0, y = 0;
    if (words.Length == 3 && (words[0] == "move" || words[0] == "click")
        && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
        && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
    {
        Input.mousePosition = new Vector3(x, y, 0);
        GameObject tile = TileAt(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        if (tile != under) tile?.SendMessage("OnMouseEnter");
        under = tile;
        Frame();
        if (words[0] == "click")
        {
            Input.leftButtonHeld = true;
            tile?.SendMessage("OnMouseDown");
            Frame();
            Input.leftButtonHeld = false;
            Frame();
        }
    }
    else if (words.Length == 2 && words[0] == "button" && int.TryParse(words[1], out int grade) && grade >= 1 && grade <= 6)
    {
        // A hidden menu's buttons can't be clicked.
        if (playerGui.enabled) troopButtons.selectTroop(grade);
        else Console.WriteLine("the menu is closed");
        Frame();
    }
    else
    {
        Console.WriteLine($"unknown command: {line} (move X Y, click X Y, button 1-6)");
    }
    Draw();
}

// Each new object's scripts get Start once before their first Update; then every live object
// gets Update.
void Frame()
{
    GameObject[] live = Object.FindObjectsOfType<GameObject>();
    foreach (GameObject g in live.Where(started.Add)) g.SendMessage("Start");
    foreach (GameObject g in live) g.SendMessage("Update");
}

// The tiles: the live objects with a collider.
IEnumerable<GameObject> Tiles() => Object.FindObjectsOfType<Collider2D>().Select(c => c.gameObject);

// The tile whose collider holds the world point, or null off the board.
GameObject TileAt(Vector3 point) => Tiles().FirstOrDefault(g => g.transform.position == new Vector3(Mathf.Round(point.x), Mathf.Round(point.y), 0));

// One line a row, top row first, each tile its mark and the grade of a troop standing on it.
void Draw()
{
    GameObject[] troops = Object.FindObjectsOfType<GameObject>().Where(g => g.name.StartsWith("troop")).ToArray();
    string Cell(GameObject tile)
    {
        char mark = tile.tag == "playerTile" ? 'P' : tile.tag == "AITile" ? 'A' : tileController.aviableTiles.Contains(tile) ? '+' : '.';
        GameObject troop = troops.LastOrDefault(t => t.transform.position == tile.transform.position);
        return mark + (troop == null ? " " : troop.name.Substring(5, 1));
    }
    foreach (var row in Tiles().GroupBy(g => g.transform.position.y).OrderByDescending(r => r.Key))
        Console.WriteLine(string.Concat(row.OrderBy(g => g.transform.position.x).Select(Cell)));
    string menu = playerGui.enabled ? "open" : "closed";
    Console.WriteLine($"money {initGame.money[0]} income {initGame.income[0]} menu {menu} placing {(testBtn_script.placingMode ? testBtn_script.placingTroop : 0)}");
}
