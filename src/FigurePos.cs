/*
 * An integer pair used as a cell offset or a grid coordinate.
 */
using UnityEngine;

public class FigurePos
{
    public int x;
    public int y;

    public FigurePos(int _x, int _y)
    {
        x = _x;
        y = _y;
    }
}
