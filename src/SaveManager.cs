/*
 * Keeps the best score, the rotation count and the running game in PlayerPrefs. The map reserve is
 * the board as Generator.GenerateReservMap reads it (100 '^'-separated colours, y outer and x inner,
 * GREY for a free node) with the score at that moment; "0" means no saved game. The figure reserve
 * is the three slots' forms, left, bottom and right, as GenerateReservFigure reads them.
 */
using System.Text;
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    private static SaveManager instance;

    public static SaveManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public int SM_getBestScore()
    {
        return PlayerPrefs.GetInt("BestScore", 0);
    }

    public void SM_setBestScore(int _bestScore)
    {
        PlayerPrefs.SetInt("BestScore", _bestScore);
    }

    public int SM_getRotations()
    {
        return PlayerPrefs.GetInt("Rotations", 0);
    }

    public void SM_setRotations(int _rotations)
    {
        PlayerPrefs.SetInt("Rotations", _rotations);
    }

    /// <summary>
    /// true clears the saved board; false saves the board and the current score.
    /// </summary>
    public void SM_setMapReserv(bool _isClear)
    {
        if (_isClear)
        {
            PlayerPrefs.SetString("MapReserv", "0");
            return;
        }
        StringBuilder map = new StringBuilder();
        for (int y = 0; y < 10; y++)
        {
            for (int x = 0; x < 10; x++)
            {
                Node node = Generator.GetInstance().mapNodes[x, y];
                map.Append((int)(node.isBusy ? node.colorNode : Enums.ColorNode.GREY)).Append('^');
            }
        }
        PlayerPrefs.SetString("MapReserv", map.ToString());
        PlayerPrefs.SetInt("ReservScore", StaticUserData.score);
    }

    public string SM_getMapReserv()
    {
        return PlayerPrefs.GetString("MapReserv", "0");
    }

    public int SM_getReservScore()
    {
        return PlayerPrefs.GetInt("ReservScore", 0);
    }

    /// <summary>
    /// true clears the saved forms to NONE; false saves the form each slot holds now.
    /// </summary>
    public void SM_setFigureReserv(bool _isClear)
    {
        Generator gen = Generator.GetInstance();
        string figures = "0^0^0";
        if (!_isClear)
        {
            figures = (int)gen.figure_group_left.current + "^" + (int)gen.figure_group_bottom.current + "^" + (int)gen.figure_group_right.current;
        }
        PlayerPrefs.SetString("FigureReserv", figures);
    }

    public string SM_getFigureReserv()
    {
        return PlayerPrefs.GetString("FigureReserv", "0^0^0");
    }
}
