using System.Collections;
using UnityEngine;

/// <summary>
/// The overlay shown on a bite. It starts at the given colour and fades to clear, then removes
/// its own object.
/// </summary>
public class PainFade : MonoBehaviour
{
    public Color renk;
    public Texture2D doku;

    public void FadeIn(Color color, Texture2D texture, float sure)
    {
        renk = color;
        doku = texture;
        StartCoroutine(Sol(sure));
    }

    IEnumerator Sol(float sure)
    {
        float baslangic = renk.a;
        for (float gecen = 0; gecen < sure; gecen += Time.deltaTime)
        {
            renk.a = baslangic * (1 - gecen / sure);
            yield return null;
        }
        Destroy(gameObject);
    }
}
