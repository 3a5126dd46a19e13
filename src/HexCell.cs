/*
 * Holds a grid cell's coordinates, neighbor cells and owner color.
 */
using UnityEngine;
using System.Collections.Generic;
public class HexCell : MonoBehaviour {

   
    public HexCoordinates coordinates;
	public List<HexCell> neighbors;
    public Color color;
    

}
