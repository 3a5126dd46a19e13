/*
 * Converts grid offset positions and local points into axial hex coordinates, stored as X and Z.
 */
using UnityEngine;

[System.Serializable]
public struct HexCoordinates {
    [SerializeField]
    private int x, z;

    public HexCoordinates(int x, int z) {
        this.x = x;
        this.z = z;
    }

    public int X
    {
        get
        {
            return x;
        }
    }
    public int Z
    {
        get
        {
            return z;
        }
    }

    public static HexCoordinates FromOffsetCoordinates(int x, int z) {
        // Shifts x back by half the row number; offset (3, 5) gives X = 1, Z = 5.
        return new HexCoordinates(x - (z/2), z);
    }


    public static HexCoordinates FromPosition(Vector3 position)
    {
        
        float x = position.x / (HexMetrics.innerRadius * 2f);
        float y = -x;
        float offset = position.z / (HexMetrics.outerRadius * 3f);
        x -= offset;
        y -= offset;

        // Rounds all three cube components. If they no longer sum to zero, the component rounded
        // furthest is recomputed from the other two.
        int iX = Mathf.RoundToInt(x);
        int iY = Mathf.RoundToInt(y);
        int iZ = Mathf.RoundToInt(-x - y);

        if (iX + iY + iZ != 0) {
         

            float dX = Mathf.Abs(x - iX);
            float dY = Mathf.Abs(y - iY);
            float dZ = Mathf.Abs(-x - y - iZ);
            if (dX > dY && dX > dZ) {
                iX = -iY - iZ;
            }
            else if (dZ > dY) {
                iZ = -iX - iY;
            }
        }

        return new HexCoordinates(iX, iZ);
    }
}
