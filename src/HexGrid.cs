public static class HexGrid
{
    /// <summary>
    /// Two steps cost two points, taking 10 action points to 8.
    /// </summary>
    public static int CalculateStepCost(Hex hex) //every field costs one action point
    {
        return 1;
    }
}
