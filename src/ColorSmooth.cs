/*
 * Pulses a Text's alpha between about 0.7 and 1 at speed units per second, keeping the RGB it had
 * at Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSmooth : MonoBehaviour
{
    private int index = 1;
    public Text txt;
    private Color defoultColor;
    public float speed;

    private void Awake()
    {
        defoultColor = txt.color;
    }

    private void Update()
    {
        // The direction flips only after alpha passes a bound, so it can overshoot by one frame's
        // step. With speed 0.6, each half-cycle takes about 0.5 s.
        if (index == 1)
        {
            if (txt.color.a >= 1)
            {
                index = -1;
            }
        }
        else if (index == -1)
        {
            if (txt.color.a <= .7f)
            {
                index = 1;
            }
        }
        txt.color = new Color(defoultColor.r, defoultColor.g, defoultColor.b, txt.color.a + Time.deltaTime * index * speed);
    }
}
