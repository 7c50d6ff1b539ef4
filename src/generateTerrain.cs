using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the terrain: 8 x 6 empty tiles, then the player's start tile and the AI's.
/// </summary>
public class generateTerrain : MonoBehaviour
{
    public static List<GameObject> tiles = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 6; y++)
            {
                GameObject tile = new GameObject("tile");
                tile.tag = "emptyTile";
                tile.transform.position = new Vector3(x, y, 0);
                tile.AddComponent<SpriteRenderer>();
                tile.AddComponent<Collider2D>();
                tile.AddComponent<tileController>();
                tiles.Add(tile);
            }
        }
        tiles[1 * 6 + 1].tag = "playerTile";
        tiles[6 * 6 + 4].tag = "AITile";
    }
}
