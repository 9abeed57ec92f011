/*
 * A grid field with its column, row and occupied flag.
 */
using UnityEngine;

public class Hex : MonoBehaviour
{
    public int x;
    public int y;
    public bool isOccupied = false;
}
