/*
 * One cell: a board node (Generator.mapNodes, with its map position and busy flag) or a cell of a
 * tray piece. It shows its colour with the full sprite on the board and the small sprite in the
 * tray; sp_fishka_fake is the overlay faded in while a piece turns.
 */
using UnityEngine;

public class Node : MonoBehaviour
{
    public int map_pos_x;
    public int map_pos_y;
    public bool isBusy;
    public Enums.ColorNode colorNode = Enums.ColorNode.GREY;
    public SpriteRenderer rend;
    public SpriteRenderer sp_fishka_fake;

    /// <summary>
    /// GREY gives the empty cell sprite.
    /// </summary>
    public void ChangeColor(Enums.ColorNode _colorNode)
    {
        colorNode = _colorNode;
        rend.sprite = GraphicsResources.GetInstance().GetSpriteByColor(_colorNode);
    }

    public void ChangeColorSmall(Enums.ColorNode _colorNode)
    {
        colorNode = _colorNode;
        rend.sprite = GraphicsResources.GetInstance().GetSmallSpriteByColor(_colorNode);
    }
}
