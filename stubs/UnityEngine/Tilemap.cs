// Stand-in for Unity's tilemap: cells of size 1 placed from the tilemap's position, holding the
// wall tiles that the host sets. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Tilemaps;

public class Tilemap : Component
{
    internal readonly HashSet<Vector3Int> Tiles = new HashSet<Vector3Int>();

    /// <summary>Spans every tile, the maximum left out.</summary>
    public BoundsInt cellBounds => new BoundsInt
    {
        xMin = Tiles.Min(tile => tile.x),
        xMax = Tiles.Max(tile => tile.x) + 1,
        yMin = Tiles.Min(tile => tile.y),
        yMax = Tiles.Max(tile => tile.y) + 1
    };

    /// <summary>Puts a wall tile in the cell (Unity's also takes the tile to put).</summary>
    public void SetTile(Vector3Int position)
    {
        Tiles.Add(position);
    }

    public bool HasTile(Vector3Int position)
    {
        return Tiles.Contains(position);
    }

    public Vector3 CellToWorld(Vector3Int cell)
    {
        var origin = transform.position;
        return new Vector3(origin.x + cell.x, origin.y + cell.y, origin.z);
    }
}
