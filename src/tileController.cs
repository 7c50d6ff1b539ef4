/*
 * Lets the player buy and place troops on grid tiles, with one component on each tile. Start on
 * every tile scans all player-owned tiles and adds the empty tiles within one unit of them to the
 * shared static available list. While a placing grade is selected, OnMouseEnter spawns a preview
 * troop on an eligible tile, and Update removes it once the rounded cursor leaves that cell.
 * Holding the primary button over an eligible, affordable tile spawns the real troop, claims and
 * recolours the tile, charges money and income, and clears the placing flags. OnMouseDown shows or
 * hides the player canvas according to the clicked tile's tag.
 */
using System.Collections.Generic;
using UnityEngine;

public class tileController : MonoBehaviour
{
    /// <summary>
    /// Start assigns the same list object as initGame.money, because List is a reference type.
    /// Placement writes through initGame.money directly.
    /// </summary>
    private List<int> money = new List<int>();
    private List<GameObject> tiles = new List<GameObject>();

    /// <summary>
    /// current holds this tile's own preview troop from OnMouseEnter, so each tile instance tracks
    /// and destroys only its own preview.
    /// </summary>
    private GameObject UGUI, troop, troop2, troop3, troop4, troop5, troop6, current;
    /// <summary>
    /// Static, so every tile and updateAviables share one list. Entries are only ever added, never
    /// removed, so placement also checks the tile's tag.
    /// </summary>
    public static List<GameObject> aviableTiles = new List<GameObject>();

    Vector3 north, south, west, east;

    bool canPlace;

    GameObject[] playerTiles;

    // Start is called before the first frame update
    void Start()
    {
        UGUI = GameObject.Find("playerGui");

        money = initGame.money;

        // The six prefabs match placingTroop values 1 to 6 in Update and OnMouseEnter.
        troop = Resources.Load<GameObject>("Prefabs/troop1");
        troop2 = Resources.Load<GameObject>("Prefabs/troop2");
        troop3 = Resources.Load<GameObject>("Prefabs/troop3");
        troop4 = Resources.Load<GameObject>("Prefabs/troop4");
        troop5 = Resources.Load<GameObject>("Prefabs/troop5");
        troop6 = Resources.Load<GameObject>("Prefabs/troop6");
        tiles = generateTerrain.tiles;

        // Every tile runs this same scan in its own Start. The Contains check below stops the
        // repeated results from adding duplicate entries.
        playerTiles = GameObject.FindGameObjectsWithTag("playerTile");
        for (int j = 0; j < playerTiles.Length; j++)
        {
            // The box reaches one unit each way, so diagonal neighbours count as well. For a
            // player tile at (3,5) it spans (2,4) to (4,6), which covers the eight surrounding
            // cells and the tile itself.
            Collider2D[] co = Physics2D.OverlapAreaAll(new Vector2(playerTiles[j].transform.position.x - 1, playerTiles[j].transform.position.y - 1),
                                                        new Vector2(playerTiles[j].transform.position.x + 1, playerTiles[j].transform.position.y + 1));

            for (int i = 0; i < co.Length; i++)
            {
                if (co[i].gameObject.tag == "emptyTile" & !aviableTiles.Contains(co[i].gameObject))
                {
                    aviableTiles.Add(co[i].gameObject);
                }
            }
        }
    }

    private void Update()
    {

        // Rounding maps the cursor to an integer grid cell, which is used to match both the
        // preview and the tile under the cursor.
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (current != null)               //Instantly destroys bad "Current" objects
        {
            // The preview is destroyed as soon as the rounded cursor cell differs from where it
            // was spawned. This comparison uses z 0.
            if (new Vector3(Mathf.Round(mousePos.x), Mathf.Round(mousePos.y), 0) != current.transform.position)
            {
                Destroy(current);
            }
        }
        // GetMouseButton stays true on every frame the button is held, and every tile's Update
        // runs this check. Only the tile whose position equals the rounded cursor passes the
        // conditions below.
        if (Input.GetMouseButton(0) && testBtn_script.placingMode == true) // 0 button for primary mouse button
        {
            if (testBtn_script.placingTroop == 1)
            {
                // Placement requires an empty tile that is in the available list, sits under the
                // cursor and is affordable from money entry 0. The tile's own z is used in the
                // match, so depth does not matter.
                if (this.gameObject.tag == "emptyTile" && this.gameObject.transform.position == new Vector3(Mathf.Round(mousePos.x), Mathf.Round(mousePos.y), this.gameObject.transform.position.z) && aviableTiles.Contains(this.gameObject) && initGame.money[0] - 10 >= 0)
                {
                    Instantiate(troop, this.gameObject.transform.position, Quaternion.identity);
                    // Retagging stops this tile from passing the emptyTile check again, and later
                    // scans treat it as the player's tile.
                    this.gameObject.tag = "playerTile";

                    initGame.colorAssign.Add(this.gameObject);

                    Color myColor = new Color();
                    ColorUtility.TryParseHtmlString(initGame.assignProperPlayerColor(), out myColor);
                    this.gameObject.GetComponent<SpriteRenderer>().color = myColor;

                    // Each grade charges a fixed price and lowers income. Grade 1 costs 10 money
                    // and 1 income.
                    initGame.money[0] = initGame.money[0] - 10;
                    initGame.income[0] = initGame.income[0] - 1;

                    // Clearing these flags ends placement, so the same held click cannot place a
                    // troop on another tile in a later frame.
                    testBtn_script.placingMode = false;
                    testBtn_script.onButton = false;
                    testBtn_script.placingTroop = 0;
                }
            }
            else if (testBtn_script.placingTroop == 2)
            {
                if (this.gameObject.tag == "emptyTile" && this.gameObject.transform.position == new Vector3(Mathf.Round(mousePos.x), Mathf.Round(mousePos.y), this.gameObject.transform.position.z) && aviableTiles.Contains(this.gameObject) && initGame.money[0] - 15 >= 0)
                {
                    Instantiate(troop2, this.gameObject.transform.position, Quaternion.identity);
                    this.gameObject.tag = "playerTile";

                    initGame.colorAssign.Add(this.gameObject);

                    Color myColor = new Color();
                    ColorUtility.TryParseHtmlString(initGame.assignProperPlayerColor(), out myColor);
                    this.gameObject.GetComponent<SpriteRenderer>().color = myColor;

                    // Grade 2 costs 15 money and 2 income.
                    initGame.money[0] = initGame.money[0] - 15;
                    initGame.income[0] = initGame.income[0] - 2;

                    testBtn_script.placingMode = false;
                    testBtn_script.onButton = false;
                    testBtn_script.placingTroop = 0;
                }
            }
            else if (testBtn_script.placingTroop == 3)
            {
                if (this.gameObject.tag == "emptyTile" && this.gameObject.transform.position == new Vector3(Mathf.Round(mousePos.x), Mathf.Round(mousePos.y), this.gameObject.transform.position.z) && aviableTiles.Contains(this.gameObject) && initGame.money[0] - 25 >= 0)
                {
                    Instantiate(troop3, this.gameObject.transform.position, Quaternion.identity);
                    this.gameObject.tag = "playerTile";

                    initGame.colorAssign.Add(this.gameObject);

                    Color myColor = new Color();
                    ColorUtility.TryParseHtmlString(initGame.assignProperPlayerColor(), out myColor);
                    this.gameObject.GetComponent<SpriteRenderer>().color = myColor;

                    // Grade 3 with 30 money leaves 5 money and lowers income by 4.
                    initGame.money[0] = initGame.money[0] - 25;
                    initGame.income[0] = initGame.income[0] - 4;


                    testBtn_script.placingMode = false;
                    testBtn_script.onButton = false;
                    testBtn_script.placingTroop = 0;
                }
            }
            else if (testBtn_script.placingTroop == 4)
            {
                // Grade 4 needs at least 40 money. With 30 the check fails, nothing is placed and
                // placing mode stays on.
                if (this.gameObject.tag == "emptyTile" && this.gameObject.transform.position == new Vector3(Mathf.Round(mousePos.x), Mathf.Round(mousePos.y), this.gameObject.transform.position.z) && aviableTiles.Contains(this.gameObject) && initGame.money[0] - 40 >= 0)
                {
                    Instantiate(troop4, this.gameObject.transform.position, Quaternion.identity);
                    this.gameObject.tag = "playerTile";

                    initGame.colorAssign.Add(this.gameObject);

                    Color myColor = new Color();
                    ColorUtility.TryParseHtmlString(initGame.assignProperPlayerColor(), out myColor);
                    this.gameObject.GetComponent<SpriteRenderer>().color = myColor;

                    initGame.money[0] = initGame.money[0] - 40;
                    initGame.income[0] = initGame.income[0] - 9;

                    testBtn_script.placingMode = false;
                    testBtn_script.onButton = false;
                    testBtn_script.placingTroop = 0;
                }
            }
            else if (testBtn_script.placingTroop == 5)
            {
                if (this.gameObject.tag == "emptyTile" && this.gameObject.transform.position == new Vector3(Mathf.Round(mousePos.x), Mathf.Round(mousePos.y), this.gameObject.transform.position.z) && aviableTiles.Contains(this.gameObject) && initGame.money[0] - 60 >= 0)
                {
                    Instantiate(troop5, this.gameObject.transform.position, Quaternion.identity);
                    this.gameObject.tag = "playerTile";

                    initGame.colorAssign.Add(this.gameObject);

                    Color myColor = new Color();
                    ColorUtility.TryParseHtmlString(initGame.assignProperPlayerColor(), out myColor);
                    this.gameObject.GetComponent<SpriteRenderer>().color = myColor;

                    // Grade 5 costs 60 money and 24 income.
                    initGame.money[0] = initGame.money[0] - 60;
                    initGame.income[0] = initGame.income[0] - 24;

                    testBtn_script.placingMode = false;
                    testBtn_script.onButton = false;
                    testBtn_script.placingTroop = 0;
                }
            }
            else if (testBtn_script.placingTroop == 6)
            {
                if (this.gameObject.tag == "emptyTile" && this.gameObject.transform.position == new Vector3(Mathf.Round(mousePos.x), Mathf.Round(mousePos.y), this.gameObject.transform.position.z) && aviableTiles.Contains(this.gameObject) && initGame.money[0] - 85 >= 0)
                {
                    Instantiate(troop6, this.gameObject.transform.position, Quaternion.identity);
                    this.gameObject.tag = "playerTile";

                    initGame.colorAssign.Add(this.gameObject);

                    Color myColor = new Color();
                    ColorUtility.TryParseHtmlString(initGame.assignProperPlayerColor(), out myColor);
                    this.gameObject.GetComponent<SpriteRenderer>().color = myColor;

                    // Grade 6 costs the most: 85 money and 39 income.
                    initGame.money[0] = initGame.money[0] - 85;
                    initGame.income[0] = initGame.income[0] - 39;

                    testBtn_script.placingMode = false;
                    testBtn_script.onButton = false;
                    testBtn_script.placingTroop = 0;
                }
            }
            
        }
    }
    private void OnMouseDown() //When the mouse clicks on a game object, this is the method that handles what to do to that object
    {
        if (this.gameObject.tag == "playerTile" && testBtn_script.onButton == false) //This object is the player's, and the mouse is not pressing the gui button
        {
            UGUI.GetComponent<Canvas>().enabled = true;
        }
        else if (this.gameObject.tag == "AITile" && testBtn_script.placingMode == false && testBtn_script.onButton == false)       //if its not the players, and while placingmode is false,
                                                                                  //since if user clicking button, AIs mouse detection clashes with this
        {
            print("placeholder AI");
            UGUI.GetComponent<Canvas>().enabled = false;
        }
        else if (testBtn_script.placingMode == false && testBtn_script.onButton == false)
        {
            UGUI.GetComponent<Canvas>().enabled = false;            // Removes buttons when you keep clicking
        }
    }



    private void OnMouseEnter()
    {
        // The preview shows only on empty tiles in the available list, and only for the grade that
        // is selected. current holds it so that Update can remove it later.
        if (this.gameObject.tag != "emptyTile") return;
        // A placingTroop outside 1 to 6 matches no branch and spawns nothing. A new preview
        // overwrites the reference held in current.
        if (aviableTiles.Contains(this.gameObject) && testBtn_script.placingMode == true && testBtn_script.placingTroop == 1)
        {
                current = Instantiate(troop, this.gameObject.transform.position, Quaternion.identity);
        }
        else if (aviableTiles.Contains(this.gameObject) && testBtn_script.placingMode == true && testBtn_script.placingTroop == 2)
        {
                current = Instantiate(troop2, this.gameObject.transform.position, Quaternion.identity);
        }
        else if (aviableTiles.Contains(this.gameObject) && testBtn_script.placingMode == true && testBtn_script.placingTroop == 3)
        {
                current = Instantiate(troop3, this.gameObject.transform.position, Quaternion.identity);
        }
        else if (aviableTiles.Contains(this.gameObject) && testBtn_script.placingMode == true && testBtn_script.placingTroop == 4)
        {
                current = Instantiate(troop4, this.gameObject.transform.position, Quaternion.identity);
        }
        else if (aviableTiles.Contains(this.gameObject) && testBtn_script.placingMode == true && testBtn_script.placingTroop == 5)
        {
                current = Instantiate(troop5, this.gameObject.transform.position, Quaternion.identity);
        }
        else if (aviableTiles.Contains(this.gameObject) && testBtn_script.placingMode == true && testBtn_script.placingTroop == 6)
        {
                current = Instantiate(troop6, this.gameObject.transform.position, Quaternion.identity);
        }
    }
}
