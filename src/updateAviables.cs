/*
 * Refreshes the shared available-tile list on every frame while testBtn_script.click is set, using
 * the same one-unit scan around every player tile that tileController runs at Start.
 */
using UnityEngine;

public class updateAviables : MonoBehaviour
{
    GameObject[] playerTiles;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (testBtn_script.click)
        {
            // Tiles claimed since the last scan show up here, so their empty neighbours become
            // placeable. Existing entries are kept.
            playerTiles = GameObject.FindGameObjectsWithTag("playerTile");
            for (int j = 0; j < playerTiles.Length; j++)
            {
                Collider2D[] co = Physics2D.OverlapAreaAll(new Vector2(playerTiles[j].transform.position.x - 1, playerTiles[j].transform.position.y - 1),
                                                            new Vector2(playerTiles[j].transform.position.x + 1, playerTiles[j].transform.position.y + 1));
                for (int i = 0; i < co.Length; i++)
                {
                    if (co[i].gameObject.tag == "emptyTile" & !(tileController.aviableTiles.Contains(co[i].gameObject)))
                    {
                        tileController.aviableTiles.Add(co[i].gameObject);
                    }
                }
            }
        }
    }
}
