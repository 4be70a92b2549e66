/*
 * A draggable piece made of pooled cell sprites that the player moves from its tray slot onto the
 * grid of Generator.mapNodes, indexed 0..9 on both axes. InitFigure lays out the cells from a
 * form's offsets and glides the piece to initPosition. OnMouseDown enlarges it, Update follows the
 * mouse and snaps the cells to grid nodes when every offset lands on a free cell, and release
 * either returns the piece or runs ScaleFigureAndHide. That coroutine marks and colors the nodes,
 * passes completed rows and columns to Generator, clears the piece and checks for game over.
 * RotateAnim turns the piece and InitFigureForRotate re-lays the same cells in the next form.
 * listInWorks, listPosFigureElements and listInitPosInWorks are parallel by index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FigureGroup : MonoBehaviour
{
    [HideInInspector]
    public Enums.ColorNode currentColorNode;
    /// <summary>
    /// Pool of inactive cell transforms; InstanceFigureElement takes from the front and
    /// DestroyFigureElement appends, so cells are reused rather than created.
    /// </summary>
    public List<Transform> listBufferElements = new List<Transform>();
    [HideInInspector]
    public List<Transform> listInWorks = new List<Transform>();
    [HideInInspector]
    public List<Vector3> listInitPosInWorks = new List<Vector3>();

    /// <summary>
    /// One entry per completed row, found while placing; FigureInitSet fills it and ClearFigure and
    /// ClearForm empty it.
    /// </summary>
    public List<FigurePos> listCompleteRows = new List<FigurePos>();
    public List<FigurePos> listCompleteColumns = new List<FigurePos>();
    /// <summary>
    /// Cell offsets relative to the anchor node, copied from the form so that clearing this list
    /// leaves the shared form data intact.
    /// </summary>
    public List<FigurePos> listPosFigureElements = new List<FigurePos>();

    public Vector3 hidePosition;
    public Vector3 initPosition;
    /// <summary>
    /// Where the piece sat when it was picked up, so a release off the grid can put it back.
    /// </summary>
    private Vector3 lastUpFigurePos = Vector3.zero;
    [HideInInspector]
    public Enums.FigureForm nextRotateForm;

    [HideInInspector]
    public FigureVariantStruct currentFigureStruct;
    [HideInInspector]
    public bool isActive;
    [HideInInspector]
    public bool isFigureMouseMove;

    private Transform tr;
    private BoxCollider2D coll2D;
    private bool isMouseDown;
    private bool isMagnite;
    private bool isInitFigureMove;
    /// <summary>
    /// The grid node under the cursor that the offsets were last snapped against; placement is
    /// computed from its map_pos_x and map_pos_y.
    /// </summary>
    private Node start_element_magnite;

    [HideInInspector]
    public bool isRotateFigure;
    private Quaternion finish_rotate;
    private Enums.FigureForm form_tmp;
    [HideInInspector]
    public Enums.FigureForm current;

    private void Awake()
    {
        tr = transform;
        coll2D = GetComponent<BoxCollider2D>();
    }

    void Start()
    {
        
    }
    
    void Update()
    {
        if(isInitFigureMove == true)
        {
            // Moves 10 * deltaTime of the remaining distance each frame and ends the glide within
            // 0.01 units, because the lerp only approaches the target.
            tr.position = Vector3.Lerp(tr.position, initPosition, Time.deltaTime * 10.0f);

            if(Vector3.Distance(tr.position, initPosition) < 0.01f)
            {
                tr.position = initPosition;
                isInitFigureMove = false;
            }
        }


        if (isRotateFigure == true)
        {
            // Each frame closes 20% of the remaining angle, while the fake sprites fade in and the
            // real ones fade out.
            tr.rotation = Quaternion.Lerp(tr.rotation, finish_rotate, 0.2f);

            foreach (Transform el in listInWorks)
            {
                Node node = el.GetComponent<Node>();
                node.sp_fishka_fake.color = new Color(1.0f, 1.0f, 1.0f, node.sp_fishka_fake.color.a +  Time.deltaTime * 10.0f);
                node.rend.color = new Color(1.0f, 1.0f, 1.0f, node.rend.color.a - Time.deltaTime * 2.0f);
            }

            // Once within 0.1 degrees the turn is discarded: the rotation goes back to identity
            // and InitFigureForRotate lays the cells out in the new form, so the result looks the
            // same but stays unrotated.
            if (Quaternion.Angle(tr.rotation, finish_rotate) < 0.1f)
            {
                tr.rotation = Quaternion.identity;
                isRotateFigure = false;           
                InitFigureForRotate();
            }
        }


        if (isMouseDown == true && Input.GetMouseButton(0) == true)
        {
            isFigureMouseMove = true;
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePos.z = -3.0f;
            if (isMagnite == false)
            {
                // The piece follows the cursor one unit above it, so the finger does not cover it;
                // once snapped it stays on the grid until the snap test fails.
                tr.position = mousePos + new Vector3(0.0f, 1.0f, 0.0f);
            }

            // Casts 0.5 units downward from that same raised point, with layer mask 256, to find
            // the grid node under the piece; if nothing is hit the previous snap state is kept.
            RaycastHit2D hit = Physics2D.Raycast(mousePos + new Vector3(0.0f, 1.0f, 0.0f), -Vector2.up, 0.5f, 256);
            if (hit.collider != null)
            {
                Node el = hit.collider.GetComponent<Node>();
                if(hit.collider.CompareTag("Walls") == false && isFigureMagnite(el) == true)
                {
                    FigureMagnite(el);
                    start_element_magnite = el;
                }
                else
                {
                    isMagnite = false;
                    start_element_magnite = null;

                    // Unsnapped: the piece follows the cursor again and each cell goes back to its
                    // saved local layout position.
                    tr.position = mousePos + new Vector3(0.0f, 1.0f, 0.0f);
                    for (int i = 0; i < listInWorks.Count; i++)
                    {
                        listInWorks[i].localPosition = listInitPosInWorks[i];
                    }
                }
            }
        }
        else if(isMouseDown == true)
        {
            isMouseDown = false;
            if(isMagnite == true)
            {              
                // The collider is turned off so the piece cannot be grabbed again while the
                // placement coroutine runs.
                coll2D.enabled = false;

                StartCoroutine(ScaleFigureAndHide());

                var scoreTM = Instantiate(Generator.GetInstance().scoreTextMeshObject, new Vector3(start_element_magnite.transform.position.x, start_element_magnite.transform.position.y, 0), Quaternion.identity).GetComponent<TextMesh>();
                // The score gained equals the cell count, so a four-cell piece shows "+4" at the
                // anchor node and adds 4.
                scoreTM.text = "+" + listPosFigureElements.Count.ToString();

                StaticUserData.score += listPosFigureElements.Count;
                Core.GetInstance().UpdateGameScoreGUI();
            }
            else
            {
                // Dropped off the grid: returns to the pickup position and shrinks back to the
                // tray layout.
                tr.position = lastUpFigurePos;
                ReBuild(1);
                
                isFigureMouseMove = false;
            }
        }
    }

    /// <summary>
    /// True only if every offset added to the anchor stays within 0..9 and lands on a node that is
    /// not busy. For example, an anchor at x 8 with offsets x 0, 1 and 2 needs x 10 and is
    /// rejected.
    /// </summary>
    private bool isFigureMagnite(Node _start_el)
    {
        int st_x = _start_el.map_pos_x; 
        int st_y = _start_el.map_pos_y; 

        foreach(FigurePos pos in listPosFigureElements)
        {
            if(st_x + pos.x > 9 || st_x + pos.x < 0 || st_y + pos.y < 0 || st_y + pos.y > 9)
            {
                return false;
            }
            else if(Generator.GetInstance().mapNodes[st_x + pos.x, st_y + pos.y].isBusy == true)
            {
                return false;
            }
        }

        return true;
    }

    private void FigureMagnite(Node _start_el)
    {
        int st_x = _start_el.map_pos_x;
        int st_y = _start_el.map_pos_y;

        for (int i = 0; i < listPosFigureElements.Count; i++)
        {
            // Moves each cell to the world position of its target node; isFigureMagnite must have
            // passed, or the indices can fall outside the grid.
            listInWorks[i].position = Generator.GetInstance().mapNodes[st_x + listPosFigureElements[i].x, st_y + listPosFigureElements[i].y].transform.position;
        }

        isMagnite = true;
    }

    /// <summary>
    /// Marks and colors each target node, then asks Generator whether that cell completes a line: 1
    /// adds a row, 2 adds a column and 3 adds both.
    /// </summary>
    private void FigureInitSet(Node _start_el)
    {
        if (_start_el == null) return;
        int st_x = _start_el.map_pos_x;
        int st_y = _start_el.map_pos_y;

        for (int i = 0; i < listPosFigureElements.Count; i++)
        {
            int finX = st_x + listPosFigureElements[i].x;
            int finY = st_y + listPosFigureElements[i].y;

            Generator.GetInstance().mapNodes[finX, finY].isBusy = true;
            Generator.GetInstance().mapNodes[finX, finY].ChangeColor(currentColorNode);

            int result = Generator.GetInstance().ChackLineOrRowComplete(finX, finY);

            if (result == 1)
            {
                // Rows are kept one per y and columns one per x, so a flat three-cell piece that
                // completes row 4 adds only its first cell to listCompleteRows.
                if (IsFigurePosContainsY(listCompleteRows, new FigurePos(finX, finY)) == false) listCompleteRows.Add(new FigurePos(finX, finY));
            }
            else if (result == 2)
            {
                if (IsFigurePosContainsX(listCompleteColumns, new FigurePos(finX, finY)) == false) listCompleteColumns.Add(new FigurePos(finX, finY));
            }
            else if (result == 3)
            {
                if (IsFigurePosContainsY(listCompleteRows, new FigurePos(finX, finY)) == false) listCompleteRows.Add(new FigurePos(finX, finY));
                if (IsFigurePosContainsX(listCompleteColumns, new FigurePos(finX, finY)) == false) listCompleteColumns.Add(new FigurePos(finX, finY));
            }
        }

        isMagnite = true;
    }

    IEnumerator ScaleFigureAndHide()
    {
        // Deactivating first makes IsCheck-independent state consistent before the animation
        // waits.
        isActive = false;
        isFigureMouseMove = false;

        int st_x = start_element_magnite.map_pos_x;
        int st_y = start_element_magnite.map_pos_y;

        // Nodes are marked busy at once, before the delays, so checks made during the animation
        // already see them as taken.
        for (int i = 0; i < listPosFigureElements.Count; i++)
        {
            int finX = st_x + listPosFigureElements[i].x;
            int finY = st_y + listPosFigureElements[i].y;
            Generator.GetInstance().mapNodes[finX, finY].isBusy = true;
        }

        for (int i = 0; i < listInWorks.Count; i++)
        {
            listInWorks[i].GetComponent<Animator>().SetTrigger("showTrigger");  
        }

        SoundController.GetInstance().PlaySingle(SoundController.SingleType.FIGURE_PUT);

        // The waits let the cells' "showTrigger" animation play before the effects spawn and the
        // nodes change color.
        yield return new WaitForSeconds(0.3f);

        for (int i = 0; i < listInWorks.Count; i++)
        {
            Instantiate(Generator.GetInstance().effect_put_figure, new Vector3(listInWorks[i].transform.position.x, listInWorks[i].transform.position.y, 0.0f), Quaternion.identity);
        }
                
        yield return new WaitForSeconds(0.1f);

        // This must run before ClearFigure, which clears the offsets, the anchor and the
        // completed-line lists it relies on.
        FigureInitSet(start_element_magnite);
        if(listCompleteRows.Count > 0 || listCompleteColumns.Count > 0)
        {                             
            Generator.GetInstance().RowOrLineComplete(listCompleteRows, listCompleteColumns);
        }

        ClearFigure();

        // Both checks run after the lines are cleared and the next pieces may have been generated
        // by ClearFigure.
        bool isIdentityGameover = Generator.GetInstance().VerifyIdentityToGameOver();
        bool isRotateGameover = Generator.GetInstance().VerifyRotateToGameOver();

        //reservation updates
        SaveManager.GetInstance().SM_setMapReserv(false);

        // Game over only when no move fits, with or without rotation; if only rotation could help
        // and none are left, MissingRotations is shown instead.
        if (isRotateGameover == true && isIdentityGameover == true)
        {
            Core.GetInstance().GameOver();
        }
        else if(isIdentityGameover == true && isRotateGameover == false && StaticUserData.rotation == 0)
        {
            Core.GetInstance().MissingRotations();
        }
    }

    public void InitFigure(Enums.FigureForm _form)
    {
        FigureVariantStruct figStr = Generator.GetInstance().mapFigures[_form];

        current = _form;
       
        currentFigureStruct = figStr;

        // The offsets are copied so the clears in ClearForm and ClearFigure do not empty the list
        // held by mapFigures.
        listPosFigureElements = new List<FigurePos>(figStr.listFP);
        coll2D.enabled = true;
        coll2D.size = figStr.scaleColl2D;
        this.nextRotateForm = figStr.nextRotateForm;
        

        Build();


        isInitFigureMove = true;
        isActive = true;
    }

    /// <summary>
    /// Applies the form chosen in RotateAnim to the existing cells by index, so the new form must
    /// have at least as many offsets as listInWorks has cells.
    /// </summary>
    private void InitFigureForRotate()
    {
        FigureVariantStruct figStr = Generator.GetInstance().mapFigures[this.form_tmp];

        this.current = form_tmp;
        currentFigureStruct = figStr;

        listPosFigureElements = new List<FigurePos>(figStr.listFP);
        coll2D.enabled = true;
        coll2D.size = figStr.scaleColl2D;
        this.nextRotateForm = figStr.nextRotateForm;
        
        isInitFigureMove = true;
        isActive = true;

        listInitPosInWorks.Clear();

        // z starts at 0.9 and drops 0.05 per cell, giving 0.85, 0.80 and so on, so later cells sit
        // in front.
        float _z = 1.0f - 0.1f;
        for (int i = 0; i < listInWorks.Count; i++)
        {
            _z -= 0.05f;
            var inWorkEl = listInWorks[i];
            inWorkEl.localPosition = new Vector3(listPosFigureElements[i].x * 0.26f + currentFigureStruct.position2D.x, listPosFigureElements[i].y * 0.26f + currentFigureStruct.position2D.y, _z);

            var node = inWorkEl.GetComponent<Node>();
            // Restores the alphas faded during the turn: the fake sprite hidden and the real one
            // fully opaque.
            node.sp_fishka_fake.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            node.rend.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

            listInitPosInWorks.Add(inWorkEl.localPosition);

        }

        Generator.GetInstance().FinishRotateFigureAnim();
    }

    /// <summary>
    /// Places a pooled cell at offset * 0.26 plus the form's position2D, giving the compact tray
    /// layout.
    /// </summary>
    private void Build()
    {
        listInitPosInWorks.Clear();
        foreach (FigurePos fp in listPosFigureElements)
        {
            Transform smallEl = InstanceFigureElement();
            smallEl.localPosition = new Vector3(fp.x * 0.26f + currentFigureStruct.position2D.x, fp.y * 0.26f + currentFigureStruct.position2D.y, 0.0f);
            smallEl.localScale = new Vector3(1, 1, 1);

            var node = smallEl.GetComponent<Node>();
            node.ChangeColorSmall(currentColorNode);

            listInWorks.Add(smallEl);
            listInitPosInWorks.Add(smallEl.localPosition);
        }
    }

    /// <summary>
    /// Type 1 is the tray layout with small sprites at 0.26 spacing and scale 1; any other value
    /// gives full sprites at 0.519 spacing and scale 0.8. Offset (2, 1) under type 2 lands at
    /// (1.038, 0.519). Type 1 adds the form's position2D, as Build does; type 2 does not.
    /// </summary>
    private void ReBuild(int _type)
    {
        float offsetNode = 0.519f;
        float ls = 0.8f;
        Vector2 shift = new Vector2(0.0f, 0.0f);
        if (_type == 1)
        {
            offsetNode = 0.26f;
            ls = 1.0f;
            shift = currentFigureStruct.position2D;
        }

        listInitPosInWorks.Clear();
        for (int i = 0; i < listPosFigureElements.Count; i++)
        {
            if (_type == 1)
            {
                listInWorks[i].GetComponent<SpriteRenderer>().sprite = GraphicsResources.GetInstance().GetSmallSpriteByColor(currentColorNode);
            }
            else
            {
                listInWorks[i].GetComponent<SpriteRenderer>().sprite = GraphicsResources.GetInstance().GetSpriteByColor(currentColorNode);
            }

            listInWorks[i].localPosition = new Vector3(listPosFigureElements[i].x * offsetNode + shift.x, listPosFigureElements[i].y * offsetNode + shift.y, 0.0f);
            listInWorks[i].localScale = new Vector3(ls, ls, ls);

            listInitPosInWorks.Add(listInWorks[i].localPosition);
        }
    }
    
    /// <summary>
    /// Precondition: listBufferElements must not be empty.
    /// </summary>
    private Transform InstanceFigureElement()
    {
        Transform res = null;
        if (listBufferElements.Count > 0)
        {
            res = listBufferElements[0];
            listBufferElements.RemoveAt(0);
        }

        res.gameObject.SetActive(true);
        return res;
    }

    private void DestroyFigureElement(Transform _el)
    {
        _el.gameObject.SetActive(false);
        listBufferElements.Add(_el);
    }

    /// <summary>
    /// Resets the piece without moving or hiding it and without touching Generator's candidate
    /// count or the save reservation.
    /// </summary>
    public void ClearForm()
    {
        ClearListInWorks();

        isMouseDown = false;
        isMagnite = false;
        start_element_magnite = null;

        listInWorks.Clear();

        listPosFigureElements.Clear();
        listCompleteRows.Clear();
        listCompleteColumns.Clear();
    }

    public void ClearFigure()
    {
        ClearListInWorks();

        isMouseDown = false;
        isMagnite = false;
        start_element_magnite = null;
        nextRotateForm = Enums.FigureForm.NONE;
        current = Enums.FigureForm.NONE;

        // Hides the piece and, when this was the last candidate on the tray, asks Generator for a
        // new set.
        lastUpFigurePos = Vector3.zero;
        tr.position = hidePosition;

        listInWorks.Clear();

        listPosFigureElements.Clear();
        listCompleteRows.Clear();
        listCompleteColumns.Clear();


        Generator.GetInstance().count_figure_candidate--;
        SaveManager.GetInstance().SM_setFigureReserv(false); 
        if (Generator.GetInstance().count_figure_candidate == 0)
        {
            Generator.GetInstance().GenerateFigureInGame();
        }
    }

    private void ClearListInWorks()
    {
        foreach (Transform smallEl in listInWorks)
        {
            // Scale is reset to 0.8 before the cell is pooled.
            smallEl.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            DestroyFigureElement(smallEl);
        }
    }

    private void OnMouseDown()
    {
        // Picking up is blocked while the game-over, rotate or shop panel is open, or while the
        // piece is snapped, held, moving or rotating.
        if(Core.GetInstance().GameOver_panel.activeSelf == true || Core.GetInstance().Rotate_panel.activeSelf == true || Core.GetInstance().Shop_panel.activeSelf == true)
        {
            return;
        }

        if (IsCheck() == false)
        {
            return;
        }

        isInitFigureMove = false;
        isMouseDown = true;
        // Stops any tray glide and saves the pickup point before switching to the full-size drag
        // layout.
        lastUpFigurePos = tr.position;

        ReBuild(2);
    }

    public void RotateAnim(Enums.FigureForm _form)
    {
        this.form_tmp = _form;
        // Because rotation is reset to identity after each turn, the target here is a -90 degree
        // turn about z.
        finish_rotate = Quaternion.Euler(new Vector3(tr.rotation.x, tr.rotation.y, tr.rotation.z + -90.0f));
        isRotateFigure = true;
    }

    public bool IsCheck()
    {
        if(isMagnite == false && isMouseDown == false && isFigureMouseMove == false && isRotateFigure == false)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Matches on x only, so listCompleteColumns holds one entry per column.
    /// </summary>
    private bool IsFigurePosContainsX(List<FigurePos> _list, FigurePos _el)
    {
        foreach(FigurePos fp in _list)
        {
            if (fp.x == _el.x)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Matches on y only, so listCompleteRows holds one entry per row.
    /// </summary>
    private bool IsFigurePosContainsY(List<FigurePos> _list, FigurePos _el)
    {
        foreach (FigurePos fp in _list)
        {
            if (fp.y == _el.y)
            {
                return true;
            }
        }

        return false;
    }
}
