/*
 * Drives an object's transparency from an animation curve every frame, using whichever of a
 * SpriteRenderer, UI Image or TextMesh is on the same object. The sprite is recoloured from the
 * colour captured in Awake. The Image and TextMesh keep their current colour and only receive a
 * new alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowAlphaEffect : MonoBehaviour
{
    [Header("Альфа")]
    public AnimationCurve moveCurveA;
    public float timeAtCurve;
    public float timeAtCurveTxtMesh;
    private Color startLocalColor;
    private SpriteRenderer spr;
    private Image img;
    private TextMesh txt_mesh;

    void Awake()
    {
        spr = GetComponent<SpriteRenderer>();
        img = GetComponent<Image>();
        txt_mesh = GetComponent<TextMesh>();

        // When several of these components exist, later checks overwrite startLocalColor, so
        // TextMesh wins over Image and Image wins over SpriteRenderer.
        if (spr != null)
        {
            startLocalColor = spr.color;
        }
        if (img != null)
        {
            startLocalColor = img.color;
        }
        if (txt_mesh != null)
        {
            startLocalColor = txt_mesh.color;
        }
    }

    public void Reset()
    {
        // The alpha set here lasts only until the next Update, which replaces it with the curve
        // value at time 0.
        timeAtCurve = 0;
        if (spr != null)
        {
            spr.color = new Color(startLocalColor.r, startLocalColor.g, startLocalColor.b, 1);
        }
        if (img != null)
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, 1);
        }
    }
    public void ResetToAlpha0()
    {
        timeAtCurve = 0;
        if (spr != null)
        {
            spr.color = new Color(startLocalColor.r, startLocalColor.g, startLocalColor.b, 0);
        }
        if (img != null)
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, 0);
        }
    }

    private void OnEnable()
    {
        timeAtCurve = 0;
    }

    private void Update()
    {
        // The sprite and image clock runs three times faster, so after 0.5 s the curve is read at
        // 1.5 for them and at 0.5 for the TextMesh. The TextMesh clock is only ever incremented,
        // never reset.
        timeAtCurve += Time.deltaTime * 3f;
        timeAtCurveTxtMesh += Time.deltaTime;

        if (spr != null)
        {
            spr.color = new Color(startLocalColor.r, startLocalColor.g, startLocalColor.b, moveCurveA.Evaluate(timeAtCurve));
        }
        if (img != null)
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, moveCurveA.Evaluate(timeAtCurve));
        }
        if (txt_mesh != null)
        {
            txt_mesh.color = new Color(txt_mesh.color.r, txt_mesh.color.g, txt_mesh.color.b, moveCurveA.Evaluate(timeAtCurveTxtMesh));
        }
    }
}
