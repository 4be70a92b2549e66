/*
 * Runs a 10×10 block-placement board. On Awake it loads the figure shapes from the "figures" text
 * resource into mapFigures and creates one Node per cell in mapNodes, indexed [x, y], whose isBusy
 * flags hold the board state. The three FigureGroup slots get their figures either from a saved
 * '^'-separated string or from a random pool weighted by score. Each slot is tinted with a colour
 * picked from score bands. IsVerifyFigure scans the free cells to decide whether any current
 * figure, or any of its rotations, still fits, and this drives the path taken when no rotations
 * are left. RowOrLineComplete frees and scores completed lines, then a coroutine plays the
 * explosion and a delayed call updates the save flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Generator : MonoBehaviour {

	public GameObject node_instance;
    public GameObject effect_put_figure;
    public GameObject effect__line_expl;
    public GameObject score_effect;
    public GameObject scoreTextMeshObject;

    public FigureGroup figure_group_left;
	public FigureGroup figure_group_bottom;
	public FigureGroup figure_group_right;
    /// <summary>
    /// Each non-NONE form in GenerateReservFigure adds one to this count. GenerateFigureInGame sets
    /// it straight to 3 because it always fills all three slots.
    /// </summary>
    public int count_figure_candidate = 0;


    /// <summary>
    /// Set in Awake. GetInstance returns null until this object has awoken.
    /// </summary>
    static Generator instance;
	/// <summary>
	/// Indexed [x, y], with x as the column and y as the row. It is filled by Generate. The bounds
	/// checks below hardcode 9 as the last index, so resizing means changing those as well as
	/// maxMapSize.
	/// </summary>
	public Node[,] mapNodes = new Node[10,10];
    public Enums.ColorNode currentColorMap = Enums.ColorNode.GREEN;

    /// <summary>
    /// Cell spacing in world units. Generate offsets the grid so that column 0 sits at x = -2.193
    /// and column 9 at 9 × 0.488 - 2.193 = 2.199. Row 9 sits at 4.392 - 1.971 = 2.421.
    /// </summary>
    float xOffset = 0.488f;
	float yOffset = 0.488f;

	int maxMapSize = 10;

	public static Generator GetInstance()
	{
		return instance;
	}

    /// <summary>
    /// Filled once by LoadFiguresFromResources. It maps each form to its cell offsets, collider
    /// scale, position, rotation count and next rotation form. VerifyRotateToGameOver follows
    /// nextRotateForm through it.
    /// </summary>
    public Dictionary<Enums.FigureForm, FigureVariantStruct> mapFigures = new Dictionary<Enums.FigureForm, FigureVariantStruct>();


    void Awake()
	{
		// The instance is set before loading and building the grid, so GetInstance is non-null for
		// the rest of Awake.
		instance = this;
        // загрузка в словарь из файла данных о формах в грид (в формате список точек координат элементов фигуры)
        LoadFiguresFromResources();
        Generate ();
    }

    #region Заполнение сетки контрола

    /// <summary>
    /// The outer loop walks rows (j) and the inner loop walks columns (i). Each node records its
    /// own map coordinates. A second call would instantiate another 100 nodes and overwrite the
    /// references held in mapNodes.
    /// </summary>
    public void Generate()
	{
        
        for (int j = 0; j < maxMapSize; j++) 
		{
			for (int i = 0; i < maxMapSize; i++) 
			{
                // Добавление сетки из 100 елементов
                Node tmp_node = Instantiate(node_instance,
                    new Vector3(i * xOffset - 2.193f, j * yOffset - 1.971f, -2),
                    Quaternion.identity)
                    .GetComponent<Node>();

                // These coordinates let a node report its cell back through the same [x, y]
                // indexing that mapNodes uses.
                tmp_node.map_pos_x = i;
                tmp_node.map_pos_y = j;
                mapNodes[i, j] = tmp_node;
            }
		}
	}

	#endregion

  

    #region Группа редакторов проверки Window Mode: и Game Mode:

    /// <summary>
    /// Each line needs exactly six '^'-separated fields, or it is skipped silently: form name,
    /// comma-separated x:y cell offsets, x:y collider size, x:y position, rotation variant count
    /// and next rotation form name. A repeated form name makes Dictionary.Add throw. float.Parse
    /// reads the decimal separator from the current culture.
    /// </summary>
    public void LoadFiguresFromResources()
    {
        TextAsset bindData = Resources.Load("figures") as TextAsset;
        // Only "\n" splits lines. Blank lines are dropped by RemoveEmptyEntries.
        string[] lines = bindData.text.Split(new string[]{"\n"}, System.StringSplitOptions.RemoveEmptyEntries);

        for(int i = 0; i < lines.Length ; i++)
        {
            FigureVariantStruct fvs = new FigureVariantStruct();
            string[] parentsLine = lines[i].Split(new string[] { "^" }, System.StringSplitOptions.RemoveEmptyEntries);
            if (parentsLine.Length == 6)
            {
                fvs.count_rotate_variants = int.Parse( parentsLine[4]);
                fvs.nextRotateForm = (Enums.FigureForm)System.Enum.Parse(typeof(Enums.FigureForm), parentsLine[5]);

                string[] tempStrOffset = parentsLine[2].Split(new string[] { ":" }, System.StringSplitOptions.RemoveEmptyEntries);
                // The collider size is stored four times larger than written. For example, "0.5:1"
                // becomes (2, 4).
                fvs.scaleColl2D = new Vector2(float.Parse(tempStrOffset[0])*4, float.Parse(tempStrOffset[1])*4);

                string[] tempPos = parentsLine[3].Split(new string[] { ":" }, System.StringSplitOptions.RemoveEmptyEntries);
                fvs.position2D = new Vector2(float.Parse(tempPos[0]), float.Parse(tempPos[1]));

                string[] parentsPosCoordinateLine = parentsLine[1].Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                foreach (string line in parentsPosCoordinateLine)
                {
                    string[] childrensLine = line.Split(new string[] { ":" }, System.StringSplitOptions.RemoveEmptyEntries);
                    // Each pair is an offset from an anchor cell. IsVerifyFigure adds these
                    // offsets to a free cell's coordinates to test a placement.
                    fvs.listFP.Add(new FigurePos(int.Parse(childrensLine[0]), int.Parse(childrensLine[1])));

                }
                mapFigures.Add((Enums.FigureForm)System.Enum.Parse(typeof(Enums.FigureForm), parentsLine[0]), fvs);
            }
        }
    }

    #endregion

    #region Управляющие методы

    /// <summary>
    /// The colour changes only when all three figure groups are inactive. Each band is strictly
    /// between its bounds, so a score of exactly 0, 200, 400 and so on up to 1200, or 1400 and
    /// above, matches no branch and keeps the current colour. For example, a score of 250 gives
    /// YELLOW. If the map already has the band's colour, the later bands fail their score test, so
    /// nothing changes.
    /// </summary>
    public void ChackChangeColorMap()
    {
        if(!figure_group_left.isActive && !figure_group_bottom.isActive && !figure_group_right.isActive)
        {
            if(StaticUserData.score > 0 && StaticUserData.score < 200 && currentColorMap != Enums.ColorNode.GREEN)
            {
                currentColorMap = Enums.ColorNode.GREEN;
            }
            else if (StaticUserData.score > 200 && StaticUserData.score < 400 && currentColorMap != Enums.ColorNode.YELLOW)
            {
                currentColorMap = Enums.ColorNode.YELLOW;
            }
            else if (StaticUserData.score > 400 && StaticUserData.score < 600 && currentColorMap != Enums.ColorNode.RED)
            {
                currentColorMap = Enums.ColorNode.RED;
            }
            else if (StaticUserData.score > 600 && StaticUserData.score <800 && currentColorMap != Enums.ColorNode.ORANGE)
            {
                currentColorMap = Enums.ColorNode.ORANGE;
            }
            else if (StaticUserData.score > 800 && StaticUserData.score < 1000 && currentColorMap != Enums.ColorNode.BLUE)
            {
                currentColorMap = Enums.ColorNode.BLUE;
            }
            else if (StaticUserData.score > 1000 && StaticUserData.score < 1200 && currentColorMap != Enums.ColorNode.PURPLE)
            {
                currentColorMap = Enums.ColorNode.PURPLE;
            }
            else if (StaticUserData.score > 1200 && StaticUserData.score < 1400 && currentColorMap != Enums.ColorNode.PINK)
            {
                currentColorMap = Enums.ColorNode.PINK;
            }
        }
    }

    /// <summary>
    /// Frees every cell and paints it grey. The [j, i] order still visits all 100 cells.
    /// </summary>
    public void ClearMap()
    {
        for (int i = 0; i < maxMapSize; i++)
        {
            for (int j = 0; j < maxMapSize; j++)
            {
                mapNodes[j, i].isBusy = false;
                mapNodes[j, i].ChangeColor(Enums.ColorNode.GREY);
            }
        }
    }

    public void ClearAllFigure()
    {
        figure_group_left.ClearForm();
        figure_group_bottom.ClearForm();
        figure_group_right.ClearForm();
    }

    /// <summary>
    /// _s_figure holds three '^'-separated integer FigureForm values for the left, bottom and right
    /// slots. Fewer than three tokens throws on indexing. Colours are refreshed before the figures
    /// are built, so InitFigure sees the new currentColorNode.
    /// </summary>
    public void GenerateReservFigure(string _s_figure)
    {
        string[] tmp_figures = _s_figure.Split(new string[] { "^" }, System.StringSplitOptions.RemoveEmptyEntries);
        Enums.FigureForm tmp_left_form = (Enums.FigureForm)int.Parse(tmp_figures[0]);
        Enums.FigureForm tmp_bottom_form = (Enums.FigureForm)int.Parse(tmp_figures[1]);
        Enums.FigureForm tmp_right_form = (Enums.FigureForm)int.Parse(tmp_figures[2]);

        ChackChangeColorMap();
        // The random colours here start above 2000. GenerateFigureInGame uses 1400 for the same
        // switch.
        if (StaticUserData.score > 2000)
        {
            // With integers, Random.Range excludes its maximum, so each slot gets a ColorNode
            // value from 1 to 6 independently.
            figure_group_left.currentColorNode = (Enums.ColorNode)Random.Range(1, 7);
            figure_group_bottom.currentColorNode = (Enums.ColorNode)Random.Range(1, 7);
            figure_group_right.currentColorNode = (Enums.ColorNode)Random.Range(1, 7);

        }
        else
        {
            // изменить цвет картинки
            figure_group_left.currentColorNode = currentColorMap;
            figure_group_bottom.currentColorNode = currentColorMap;
            figure_group_right.currentColorNode = currentColorMap;
        }

        // Only non-NONE slots are rebuilt and counted, and NONE slots keep whatever they held.
        if (tmp_left_form != Enums.FigureForm.NONE)
        {
            count_figure_candidate++;
            GetInstance().figure_group_left.InitFigure(tmp_left_form);
        }
        if (tmp_bottom_form != Enums.FigureForm.NONE)
        {
            count_figure_candidate++;
            GetInstance().figure_group_bottom.InitFigure(tmp_bottom_form);
        }
        if (tmp_right_form != Enums.FigureForm.NONE)
        {
            count_figure_candidate++;
            GetInstance().figure_group_right.InitFigure(tmp_right_form);
        }
        // If all three saved forms are NONE, nothing was restored, so a fresh random set is drawn
        // instead. That call also resets count_figure_candidate to 3.
        if (tmp_left_form == Enums.FigureForm.NONE && tmp_bottom_form == Enums.FigureForm.NONE && tmp_right_form == Enums.FigureForm.NONE)
        {
            GenerateFigureInGame();
            return;
        }

    }

    /// <summary>
    /// _s_map holds 100 '^'-separated integer ColorNode values, one row at a time. The first ten
    /// are row y = 0 for x = 0 to 9. Empty entries are removed, so "^^" shifts later values. Fewer
    /// than 100 values throws at index cc.
    /// </summary>
    public void GenerateReservMap(string _s_map)
    {

        string[] tmp_s_map = _s_map.Split(new string[] { "^" }, System.StringSplitOptions.RemoveEmptyEntries);
        int cc = 0;
        for (int i = 0; i < maxMapSize; i++)
        {
            for (int j = 0; j < maxMapSize; j++)
            {
                Enums.ColorNode tmp_color = (Enums.ColorNode)int.Parse(tmp_s_map[cc]);
                mapNodes[j, i].ChangeColor(tmp_color);
                
                // GREY is the only colour that marks a free cell. Every other colour restores the
                // cell as occupied, matching what ClearMap writes.
                if (tmp_color == Enums.ColorNode.GREY)
                {
                    mapNodes[j, i].isBusy = false;
                }
                else
                {
                    mapNodes[j, i].isBusy = true;
                }

                cc++;
            }
        }
    }

    /// <summary>
    /// Fills all three slots from the random pool. A fresh pool is built before each draw, so the
    /// draws are independent and can repeat a form.
    /// </summary>
    public void GenerateFigureInGame()
    {
        count_figure_candidate = 3; //  hack fix
        // изменить цвет картинки
        ChackChangeColorMap();
        // Above 1400 each slot gets its own random colour from 1 to 6. Otherwise all three share
        // the score-band colour.
        if (StaticUserData.score > 1400)
        {
            figure_group_left.currentColorNode = (Enums.ColorNode)Random.Range(1, 7);
            figure_group_bottom.currentColorNode = (Enums.ColorNode)Random.Range(1, 7);
            figure_group_right.currentColorNode = (Enums.ColorNode)Random.Range(1, 7);
        }
        else
        {
            // изменить цвет картинки
            figure_group_left.currentColorNode = currentColorMap;
            figure_group_bottom.currentColorNode = currentColorMap;
            figure_group_right.currentColorNode = currentColorMap;
        }

        // генерируем случайно для каждого слота фигурку из набора ..
        List<Enums.FigureForm> tmp_list = GetRandomCandidateFigure();
        // Random.Range(0, Count) never returns Count, so every pool entry is reachable and none is
        // out of range.
        figure_group_left.InitFigure(tmp_list[Random.Range(0, tmp_list.Count)]);
        tmp_list = GetRandomCandidateFigure();
        figure_group_bottom.InitFigure(tmp_list[Random.Range(0, tmp_list.Count)]);
        tmp_list = GetRandomCandidateFigure();
        figure_group_right.InitFigure(tmp_list[Random.Range(0, tmp_list.Count)]);

        // выставление флага не использования/использования фигурки для вставки в карту
        SaveManager.GetInstance().SM_setFigureReserv(false);
    }

    /// <summary>
    /// With no rotations left this opens the shop and stops. Otherwise the sound plays only when
    /// all three groups pass IsCheck. The rotation itself comes 0.2 s later, through Invoke by
    /// method name, so renaming FixAudioBug breaks it without a compile error.
    /// </summary>
    public void RotateFigure()
    {
        if (StaticUserData.rotation == 0)
        {
            // тригер для магазина
            Core.GetInstance().ShopOpen();
            return;
        }

        if (figure_group_left.IsCheck() && figure_group_bottom.IsCheck() && figure_group_right.IsCheck())
        {
            SoundController.GetInstance().PlaySingle(SoundController.SingleType.ROTATE);
            Invoke("FixAudioBug", 0.2f);
        }
    }

    public void FixAudioBug()
    {
        // A second press made before the last rotation was spent finds none left here.
        if (StaticUserData.rotation == 0)
        {
            return;
        }

        // A value of -1 is never decremented, so rotations continue without using up a count.
        if (StaticUserData.rotation != -1)
        {
            StaticUserData.rotation--;
            Core.GetInstance().UpdateRotationGUI();
        }

        // Each group turns to its own next form. A NONE next form leaves that group unchanged.
        if (figure_group_left.nextRotateForm != Enums.FigureForm.NONE)
        {
            figure_group_left.RotateAnim(figure_group_left.nextRotateForm);
        }

        if (figure_group_bottom.nextRotateForm != Enums.FigureForm.NONE)
        {
            figure_group_bottom.RotateAnim(figure_group_bottom.nextRotateForm);
        }

        if (figure_group_right.nextRotateForm != Enums.FigureForm.NONE)
        {
            figure_group_right.RotateAnim(figure_group_right.nextRotateForm);
        }

        // The plus icon appears once the count has just reached 0. RewardCallback hides it again
        // when a reward adds rotations.
        if (StaticUserData.rotation == 0)
        {
            // показать значок плюсика для рекламы
            Core.GetInstance().plus.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// The check runs only once the last rotation is spent and all groups pass IsCheck.
    /// MissingRotations is called when no figure fits in its current shape (identity true) but some
    /// rotation of one would fit (rotate false).
    /// </summary>
    public void FinishRotateFigureAnim()
    {
        if (figure_group_left.IsCheck() && figure_group_bottom.IsCheck() && figure_group_right.IsCheck())
        {
            if (StaticUserData.rotation == 0)
            {
                bool _verify_identity_figures =  GetInstance().VerifyIdentityToGameOver();
                bool _verify_rotate_figures = GetInstance().VerifyRotateToGameOver();
                if (_verify_identity_figures && !_verify_rotate_figures)
                {
                    Core.GetInstance().MissingRotations();
                }
            }
        }
    }
	#endregion

	// определение заполнения линии и столбца => +10 за столбец и +10 за линию
	public int ChackLineOrRowComplete(int _el_x, int _el_y)
	{
		
		int rowLine = 1; // горизонтальное заполнение
		int columnLine = 2; // вертикальное заполнение

		for (int i = 0; i < maxMapSize; i++) // i будет совпадать со значением корды x и y, позволяя нам понять сколько будет posX в масиве mNode
		{
            // заполнена горизонталь
			if(!mapNodes[i, _el_y].isBusy) // mapNodes[x, row] (по i) захватить координту x(i) _el_y(row) верх
				rowLine = 0;
            // заполнена вертикаль
			if(!mapNodes[_el_x, i].isBusy) // mapNodes[col, y] (по i) захватить координант y (i) _el_x (col) левая сторона
				columnLine = 0;

		}
		return (rowLine + columnLine);// 0 1 2 3
	}

    /// <summary>
    /// Returns false as soon as any shape fits anywhere, and true only when none does. For each
    /// non-empty group, l = 0 tests the current cells, and each later step moves one link along
    /// nextRotateForm. With count_rotate_variants = 3, four shapes are tested: the current one and
    /// three successors. Every form reached on the chain must be in mapFigures, or the lookup
    /// throws KeyNotFoundException.
    /// </summary>
    public bool VerifyRotateToGameOver()
    {
        Enums.FigureForm tmp_next_rotate = Enums.FigureForm.NONE;

        if (figure_group_left.listPosFigureElements.Count > 0)
        {
            for (int l = 0; l <= figure_group_left.currentFigureStruct.count_rotate_variants; l++)
            {
                List<FigurePos> list_fp = figure_group_left.listPosFigureElements;

                if (l > 0)
                {
                    FigureVariantStruct fvs = mapFigures[tmp_next_rotate];
                    // Later rotations read their offsets from the loaded data, not from the group.
                    // IsVerifyFigure only reads the list it is given.
                    list_fp = new List<FigurePos>(fvs.listFP);
                    tmp_next_rotate = fvs.nextRotateForm;
                }

                if (IsVerifyFigure(list_fp)) { return false; }

                // Seeding happens after the l = 0 test, so each group starts its chain from its
                // own next form. tmp_next_rotate is shared between the groups, but this line
                // resets it for each one.
                if (l == 0)
                {
                    tmp_next_rotate = figure_group_left.currentFigureStruct.nextRotateForm;
                }


            }
        }

        if (figure_group_bottom.listPosFigureElements.Count > 0)
        {
            for (int l = 0; l <= figure_group_bottom.currentFigureStruct.count_rotate_variants; l++)
            {
                List<FigurePos> list_fp = figure_group_bottom.listPosFigureElements;

                if (l > 0)
                {
                    FigureVariantStruct fvs = mapFigures[tmp_next_rotate];
                    list_fp = new List<FigurePos>(fvs.listFP);
                    tmp_next_rotate = fvs.nextRotateForm;
                }

                if (IsVerifyFigure(list_fp)) { return false; } // присутствует вариант, где фигура может вписаться

                if (l == 0)
                {
                    tmp_next_rotate = figure_group_bottom.currentFigureStruct.nextRotateForm;
                }
            }
        }

        if (figure_group_right.listPosFigureElements.Count > 0)
        {
            for (int l = 0; l <= figure_group_right.currentFigureStruct.count_rotate_variants; l++)
            {
                List<FigurePos> list_fp = figure_group_right.listPosFigureElements;

                if (l > 0)
                {
                    FigureVariantStruct fvs = mapFigures[tmp_next_rotate];
                    list_fp = new List<FigurePos>(fvs.listFP);
                    tmp_next_rotate = fvs.nextRotateForm;
                }
                if (IsVerifyFigure(list_fp)) { return false; }

                if (l == 0)
                {
                    tmp_next_rotate = figure_group_right.currentFigureStruct.nextRotateForm;
                }
            }
        }

        return true; // нет не одного варианта, когда фигура может вписаться
    }

    /// <summary>
    /// Returns true when none of the non-empty groups fits in its current shape. If all three
    /// groups are empty it also returns true.
    /// </summary>
    public bool VerifyIdentityToGameOver()
    {
        if (figure_group_left.listPosFigureElements.Count > 0)
            if (IsVerifyFigure(figure_group_left.listPosFigureElements))
                return false;

        if (figure_group_bottom.listPosFigureElements.Count > 0)
            if (IsVerifyFigure(figure_group_bottom.listPosFigureElements))
                return false;

        if (figure_group_right.listPosFigureElements.Count > 0)
            if (IsVerifyFigure(figure_group_right.listPosFigureElements))
                return false;

        return true;
    }

    /// <summary>
    /// Each free cell is tried as the anchor, scanning rows (j) then columns (i). The method
    /// returns true at the first anchor where every offset lands inside 0 to 9 and on a free cell.
    /// Offsets may be negative. For example, offsets {(0,0), (1,0)} fail at anchor x = 9, because 9
    /// + 1 &gt; 9.
    /// </summary>
    bool IsVerifyFigure(List<FigurePos> _listPosFigureElements)
    {
        bool flagFitSizeMap = true;
        for (int j = 0; j < maxMapSize; j++)
        {
            for (int i = 0; i < maxMapSize; i++)
            {
                // входим в partial map
                if (mapNodes[i, j].isBusy == false)
                {
                    foreach (var figure_elements in _listPosFigureElements)
                    {
                        // частичная карта и фигурка => выход за рамки partial map
                        if (((i + figure_elements.x) > 9 || (i + figure_elements.x) < 0 || (j + figure_elements.y) < 0 || (j + figure_elements.y) > 9))
                        {
                            flagFitSizeMap = false;
                            break;
                        }

                        // проверка для partial map заполнить фигуркой 
                        if (mapNodes[i + figure_elements.x, j + figure_elements.y].isBusy == true)
                        {
                            flagFitSizeMap = false;
                            break;
                        }
                    }
                    // проверку осуществили пока только стартовый квадратик фигурки с координатами i j
                    if (flagFitSizeMap == true)
                    {
                        return true; // заполнить карту - возможно
                    }
                    // Resets the flag after a failed anchor so the next free cell gets a fresh
                    // test.
                    flagFitSizeMap = true;
                }
            }
        }

        return false; // заполнить нельзя
    }



    #region Методы, эмитирующие 5 направление для нескольких линий (в столбец/линию)
    /// <summary>
    /// Filled by RowOrLineComplete and read by AnimateExplosion. It is cleared only after that
    /// coroutine's 0.21 s wait.
    /// </summary>
    private List<Node> listCandodateAnimation = new List<Node>();

    /// <summary>
    /// Each line is swept outward from its FigurePos in both directions, up to 9 cells each way, so
    /// the whole line is covered wherever the point lies. Free gaps are skipped. At j = 0 the
    /// second test finds the cell already freed, so each busy cell is counted once. A cell where a
    /// row and column cross is counted only by the first of the two.
    /// </summary>
    public void RowOrLineComplete(List<FigurePos> _listRows, List<FigurePos> _listColumns)
    {
        int _score = 0;
        int z = 0;
        for (int i = 0; i < _listRows.Count; i++) // представления кол-во элементов в контейнере для обход линий по горизонтали, если объектов нет цикл не будет запущен
        {
            for (int j = 0; j < maxMapSize; j++)
            {
                    // горизонтали и вертикали получаем с формы x и y(горизонтали и вертикали)
                    if (_listRows[i].x - j >= 0 && mapNodes[_listRows[i].x - j, _listRows[i].y].isBusy)
                    {
                        mapNodes[_listRows[i].x - j, _listRows[i].y].isBusy = false;
                        listCandodateAnimation.Add(mapNodes[_listRows[i].x - j, _listRows[i].y]);
                        // A cleared cell is worth 1 + z, and z grows by 2 per line, counting rows
                        // first and then columns. For example, one full row followed by a crossing
                        // column gives 10 × 1 - 1 = 9, then 9 × 3 - 3 = 24, for a total of 33.
                        _score += 1 + z;
                    }
                    if (_listRows[i].x + j <= 9 && mapNodes[_listRows[i].x + j, _listRows[i].y].isBusy)
                    {
                        mapNodes[_listRows[i].x + j, _listRows[i].y].isBusy = false;
                        listCandodateAnimation.Add(mapNodes[_listRows[i].x + j, _listRows[i].y]);
                        _score += 1 + z;
                    }
             }
            // One cell's worth is taken off per line, however many cells that line actually
            // cleared.
            _score -= 1 + z;
            z += 2;
        }

        for (int i = 0; i < _listColumns.Count; i++) // представления кол-во элементов в контейнере для обход линий по вертикали, если объектов нет цикл не будет запущен
        {

            for (int j = 0; j < maxMapSize; j++)
            {

                if (_listColumns[i].y - j >= 0 && mapNodes[_listColumns[i].x, _listColumns[i].y - j].isBusy)
                {
                    mapNodes[_listColumns[i].x, _listColumns[i].y - j].isBusy = false;
                    listCandodateAnimation.Add(mapNodes[_listColumns[i].x, _listColumns[i].y - j]);
                    _score += 1 + z;
                }
                if (_listColumns[i].y + j <= 9 && mapNodes[_listColumns[i].x, _listColumns[i].y + j].isBusy)
                {
                    mapNodes[_listColumns[i].x, _listColumns[i].y + j].isBusy = false;
                    listCandodateAnimation.Add(mapNodes[_listColumns[i].x, _listColumns[i].y + j]);
                    _score += 1 + z;
                }
            }
            _score -= 1 + z;
            z += 2;
        }

        // The coroutine runs up to its first yield right here, so the score text and hide triggers
        // appear before the score total is updated.
        StartCoroutine(AnimateExplosion(_score, _listRows, _listColumns));
        // update score
        StaticUserData.score += _score;
        Core.GetInstance().UpdateGameScoreGUI();

    }

    /// <summary>
    /// The popup shows the gain at the first row's cell, or at the first column's if there are no
    /// rows. Node colours are captured before the 0.21 s wait, and the particles use those captured
    /// values. The save flag is cleared 0.2 s after the particles are spawned.
    /// </summary>
    IEnumerator AnimateExplosion(int _tmp_score, List<FigurePos> _listRows, List<FigurePos> _listColumns)
    {

        if (_listRows.Count > 0)
        {
            // add effect text
            TextMesh textMesh = Instantiate(scoreTextMeshObject, mapNodes[_listRows[0].x, _listRows[0].y].transform.position, Quaternion.identity).GetComponent<TextMesh>();
            textMesh.text = "+" + _tmp_score.ToString();
        }
         
        else if (_listColumns.Count > 0)
        {
            // add effect text
            TextMesh textMesh = Instantiate(scoreTextMeshObject, mapNodes[_listColumns[0].x, _listColumns[0].y].transform.position, Quaternion.identity).GetComponent<TextMesh>();
            textMesh.text = "+" + _tmp_score.ToString();
        }

        List<Enums.ColorNode> listCopyColorNodes = new List<Enums.ColorNode>();

        for (int i = 0; i < listCandodateAnimation.Count; i++)
        {
            listCandodateAnimation[i].GetComponent<Animator>().SetTrigger("hideTrigger");
            listCopyColorNodes.Add(listCandodateAnimation[i].colorNode);
        }
        SoundController.GetInstance().PlaySingle(SoundController.SingleType.EXPLOSION);
        yield return new WaitForSeconds(0.21f);
        for (int i = 0; i < listCandodateAnimation.Count; i++)
        {
            // The particles spawn at z = 0, in front of the grid nodes placed at z = -2 by
            // Generate.
            GameObject _effect = Instantiate(effect__line_expl, new Vector3(listCandodateAnimation[i].transform.position.x, listCandodateAnimation[i].transform.position.y, 0), Quaternion.identity);
            _effect.GetComponent<ParticleSystem>().startColor = GraphicsResources.GetInstance().GetColorByType( listCopyColorNodes[i]);
        }
        listCandodateAnimation.Clear();

        Invoke("SaveMapAfterFinishAllAnimation", 0.2f);
    }

    #endregion

    #region Вспомогательные методы
    /// <summary>
    /// Every entry is one equal-chance ticket. The base pool holds 67 entries, so at a score of 200
    /// or below CUBE_2x2 has 8/67, about 12%, and CUBE_3x3 has 3/67. Higher score bands add shapes.
    /// For example, a score of 450 adds T (8) and X (4), giving 79 entries and an X chance of 4/79,
    /// about 5%.
    /// </summary>
    private List<Enums.FigureForm> GetRandomCandidateFigure()
    {
        List<Enums.FigureForm> tmp_list = new List<Enums.FigureForm>();

        // increase probability LIGHT FIGURE
        tmp_list.Add(Enums.FigureForm.CUBE_2x2);
        tmp_list.Add(Enums.FigureForm.CUBE_2x2);
        tmp_list.Add(Enums.FigureForm.CUBE_2x2);
        tmp_list.Add(Enums.FigureForm.CUBE_2x2);
        tmp_list.Add(Enums.FigureForm.CUBE_2x2);
        tmp_list.Add(Enums.FigureForm.CUBE_2x2);
        tmp_list.Add(Enums.FigureForm.CUBE_2x2);
        tmp_list.Add(Enums.FigureForm.CUBE_2x2);
        tmp_list.Add(Enums.FigureForm.CUBE_3x3);
        tmp_list.Add(Enums.FigureForm.CUBE_3x3);
        tmp_list.Add(Enums.FigureForm.CUBE_3x3);
        tmp_list.Add(Enums.FigureForm.LINE_2_VERTICAL);
        tmp_list.Add(Enums.FigureForm.LINE_2_VERTICAL);
        tmp_list.Add(Enums.FigureForm.LINE_2_HORISONTAL);
        tmp_list.Add(Enums.FigureForm.LINE_2_HORISONTAL);
        tmp_list.Add(Enums.FigureForm.LINE_2_VERTICAL);
        tmp_list.Add(Enums.FigureForm.LINE_2_VERTICAL);
        tmp_list.Add(Enums.FigureForm.LINE_2_HORISONTAL);
        tmp_list.Add(Enums.FigureForm.LINE_2_HORISONTAL);

        tmp_list.Add(Enums.FigureForm.LINE_3_VERTICAL);
        tmp_list.Add(Enums.FigureForm.LINE_3_VERTICAL);
        tmp_list.Add(Enums.FigureForm.LINE_3_HORISONTAL);
        tmp_list.Add(Enums.FigureForm.LINE_3_HORISONTAL);
        tmp_list.Add(Enums.FigureForm.LINE_3_VERTICAL);
        tmp_list.Add(Enums.FigureForm.LINE_3_VERTICAL);
        tmp_list.Add(Enums.FigureForm.LINE_3_HORISONTAL);
        tmp_list.Add(Enums.FigureForm.LINE_3_HORISONTAL);
        tmp_list.Add(Enums.FigureForm.LINE_4_VERTICAL);
        tmp_list.Add(Enums.FigureForm.LINE_4_VERTICAL);
        tmp_list.Add(Enums.FigureForm.LINE_4_HORISONTAL);
        tmp_list.Add(Enums.FigureForm.LINE_4_HORISONTAL);
        tmp_list.Add(Enums.FigureForm.LINE_4_VERTICAL);
        tmp_list.Add(Enums.FigureForm.LINE_4_VERTICAL);
        tmp_list.Add(Enums.FigureForm.LINE_4_HORISONTAL);
        tmp_list.Add(Enums.FigureForm.LINE_4_HORISONTAL);

        tmp_list.Add(Enums.FigureForm.ANGLE_3_TOP);
        tmp_list.Add(Enums.FigureForm.ANGLE_3_BOTTOM);
        tmp_list.Add(Enums.FigureForm.ANGLE_3_LEFT);
        tmp_list.Add(Enums.FigureForm.ANGLE_3_RIGHT);
        tmp_list.Add(Enums.FigureForm.ANGLE_3_TOP);
        tmp_list.Add(Enums.FigureForm.ANGLE_3_BOTTOM);
        tmp_list.Add(Enums.FigureForm.ANGLE_3_LEFT);
        tmp_list.Add(Enums.FigureForm.ANGLE_3_RIGHT);
        tmp_list.Add(Enums.FigureForm.ANGLE_4_TOP);
        tmp_list.Add(Enums.FigureForm.ANGLE_4_BOTTOM);
        tmp_list.Add(Enums.FigureForm.ANGLE_4_LEFT);
        tmp_list.Add(Enums.FigureForm.ANGLE_4_RIGHT);
        tmp_list.Add(Enums.FigureForm.ANGLE_4_TOP);
        tmp_list.Add(Enums.FigureForm.ANGLE_4_BOTTOM);
        tmp_list.Add(Enums.FigureForm.ANGLE_4_LEFT);
        tmp_list.Add(Enums.FigureForm.ANGLE_4_RIGHT);

        tmp_list.Add(Enums.FigureForm.DOT);
        tmp_list.Add(Enums.FigureForm.DOT);
        tmp_list.Add(Enums.FigureForm.DOT);
        tmp_list.Add(Enums.FigureForm.DOT);
        tmp_list.Add(Enums.FigureForm.DOT);
        tmp_list.Add(Enums.FigureForm.DOT);
        tmp_list.Add(Enums.FigureForm.DOT);
        tmp_list.Add(Enums.FigureForm.DOT);

        tmp_list.Add(Enums.FigureForm.Z_LEFT);
        tmp_list.Add(Enums.FigureForm.Z_LEFT);
        tmp_list.Add(Enums.FigureForm.Z_TOP);
        tmp_list.Add(Enums.FigureForm.Z_TOP);
        tmp_list.Add(Enums.FigureForm.Z_LEFT);
        tmp_list.Add(Enums.FigureForm.Z_LEFT);
        tmp_list.Add(Enums.FigureForm.Z_TOP);
        tmp_list.Add(Enums.FigureForm.Z_TOP);

        // Each threshold is strictly greater than its value, and the bands stack. A score of
        // exactly 200 adds nothing.
        if (StaticUserData.score > 200)
        {
            tmp_list.Add(Enums.FigureForm.T_TOP);
            tmp_list.Add(Enums.FigureForm.T_RIGHT);
            tmp_list.Add(Enums.FigureForm.T_LEFT);
            tmp_list.Add(Enums.FigureForm.T_BOTTOM);
            tmp_list.Add(Enums.FigureForm.T_TOP);
            tmp_list.Add(Enums.FigureForm.T_RIGHT);
            tmp_list.Add(Enums.FigureForm.T_LEFT);
            tmp_list.Add(Enums.FigureForm.T_BOTTOM);
        }

        if (StaticUserData.score > 400)
        {
            tmp_list.Add(Enums.FigureForm.X);
            tmp_list.Add(Enums.FigureForm.X);
            tmp_list.Add(Enums.FigureForm.X);
            tmp_list.Add(Enums.FigureForm.X);
        }

        if (StaticUserData.score > 600)
        {
            tmp_list.Add(Enums.FigureForm.P_BOTTOM);
            tmp_list.Add(Enums.FigureForm.P_LEFT);
            tmp_list.Add(Enums.FigureForm.P_RIGHT);
            tmp_list.Add(Enums.FigureForm.P_TOP);
        }

        if (StaticUserData.score > 800)
        {
            tmp_list.Add(Enums.FigureForm.ANGLE_5_TOP);
            tmp_list.Add(Enums.FigureForm.ANGLE_5_LEFT);
            tmp_list.Add(Enums.FigureForm.ANGLE_5_RIGHT);
            tmp_list.Add(Enums.FigureForm.ANGLE_5_BOTTOM);
            tmp_list.Add(Enums.FigureForm.ZIG_BOTTOM);
            tmp_list.Add(Enums.FigureForm.ZIG_LEFT);
            tmp_list.Add(Enums.FigureForm.ZIG_RIGHT);
            tmp_list.Add(Enums.FigureForm.ZIG_TOP);
        }

        if (StaticUserData.score > 1000)
        {
            // increse probability Z2
            tmp_list.Add(Enums.FigureForm.Z2_LEFT);
            tmp_list.Add(Enums.FigureForm.Z2_LEFT);
            tmp_list.Add(Enums.FigureForm.Z2_TOP);
            tmp_list.Add(Enums.FigureForm.Z2_TOP);
        }

        if (StaticUserData.score > 1200)
        {
            // increse probability H
            tmp_list.Add(Enums.FigureForm.H_TOP);
            tmp_list.Add(Enums.FigureForm.H_TOP);
            tmp_list.Add(Enums.FigureForm.H_LEFT);
            tmp_list.Add(Enums.FigureForm.H_LEFT);
        }

        if(StaticUserData.score > 1400)
        {
            // increse probability Finger 1
            tmp_list.Add(Enums.FigureForm.FINGER_1_TOP );
            tmp_list.Add(Enums.FigureForm.FINGER_1_BOTTOM);
            tmp_list.Add(Enums.FigureForm.FINGER_1_LEFT);
            tmp_list.Add(Enums.FigureForm.FINGER_1_RIGHT);
        }

        if(StaticUserData.score > 1600)
        {
            // increse probability Finger 2
            tmp_list.Add(Enums.FigureForm.FINGER_2_TOP);
            tmp_list.Add(Enums.FigureForm.FINGER_2_BOTTOM);
            tmp_list.Add(Enums.FigureForm.FINGER_2_LEFT);
            tmp_list.Add(Enums.FigureForm.FINGER_2_RIGHT);
        }

        if(StaticUserData.score > 1800)
        {
            tmp_list.Add(Enums.FigureForm.FINGER_3_TOP);
            tmp_list.Add(Enums.FigureForm.FINGER_3_BOTTOM);
            tmp_list.Add(Enums.FigureForm.FINGER_3_LEFT);
            tmp_list.Add(Enums.FigureForm.FINGER_3_RIGHT);

        }

        if(StaticUserData.score > 2000)
        {
            tmp_list.Add(Enums.FigureForm.CUBE_7x7_RIGHT);
            tmp_list.Add(Enums.FigureForm.CUBE_7x7_RIGHT);
            tmp_list.Add(Enums.FigureForm.CUBE_7x7_LEFT);
            tmp_list.Add(Enums.FigureForm.CUBE_7x7_LEFT);

        }
        return tmp_list;
    }

        /// <summary>
        /// Runs through Invoke by name from AnimateExplosion, so it must keep this exact method
        /// name.
        /// </summary>
        private void SaveMapAfterFinishAllAnimation()
    {
        SaveManager.GetInstance().SM_setMapReserv(false);
    }

    #endregion
}
