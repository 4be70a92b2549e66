/*
 * Holds one piece form's data: cell offsets, collider size, layout offset, color, rotation
 * successor and variant count.
 */
using System.Collections.Generic;
using UnityEngine;

public class FigureVariantStruct
{
    public List<FigurePos> listFP = new List<FigurePos>();
    public Vector2 scaleColl2D;
    public Vector2 position2D;
    public Enums.ColorNode colorFigure;
    public Enums.FigureForm nextRotateForm;
    public int count_rotate_variants;
}
