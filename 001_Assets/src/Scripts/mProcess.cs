/*
 * Drives a progress panel with a speed-up button. buttonUI groups sprites, labels and a collider
 * that are shown or hidden together. The static members act through use, which StartInit sets
 * while also saving the label's starting colour. SetSpeedUpResource sets up the button from a cost
 * array, and notEnoughSpeedUp flashes its label red through a coroutine guarded by isPlayEffect.
 * progressValue sets the slider width and prints a percentage.
 */
using System.Collections;
using UnityEngine;
using myNGUIClasses;

[System.Serializable]
public class buttonUI
{
    public UISprite[] spr;
    public UILabel[] label;
    public Collider collider;

    public bool Show
    {
        // Visibility is read back from the collider alone.
        get { return collider.enabled; }
        set
        {
            // label is indexed by the sprite index, so label needs at least as many entries as
            // spr.
            for (int i = 0; i < spr.Length; i++)
            {
                spr[i].enabled = value;
                label[i].enabled = value;
            }
            collider.enabled = value;
        }
    }
}

public class mProcess : MonoBehaviour
{
    public static string id = string.Empty;
    public buttonUI buttonSpeedUp;
    private static bool isPlayEffect;
    private static Color startColorLabels;

    IEnumerator effectNotEnough()
    {
        var LabelSpriteSpeedUp = buttonSpeedUp.label[0];

        // With a rate of 4, each half of the flash lasts about a quarter second: red first, then
        // back to the start colour.
        float t, rate = 4;
        t = 0;
        while (t < 1)
        {
            yield return null;
            t += Time.smoothDeltaTime * rate;
            LabelSpriteSpeedUp.color = Color.Lerp(startColorLabels, Color.red, t);
        }
        t = 0;
        while (t < 1)
        {
            yield return null;
            t += Time.smoothDeltaTime * rate;
            LabelSpriteSpeedUp.color = Color.Lerp(Color.red, startColorLabels, t);
        }
        // The flag is cleared only at the end, so calls made during the flash are ignored.
        isPlayEffect = false;
    }

    public static void notEnoughSpeedUp()
    {
        if (!isPlayEffect)
        {
            isPlayEffect = true;
            use.StartCoroutine(use.effectNotEnough());
        }
    }

    /// <summary>
    /// Устанавливаем ресурсы для ускорения выполнения
    /// </summary>
    /// <param name="res">Ресурсы</param>
    /// <param name="show">Показывать ли кнопку ускорения</param>
    public static void SetSpeedUpResource(cResource[] res, bool show)
    {
        // A null cost array hides the button even when show is requested.
        if (show && res == null) show = false;
        if (show)
        {
            use.buttonSpeedUp.label[0].color = startColorLabels;
            use.buttonSpeedUp.Show = true;
            bool enough = Player.isEnough(res, false);
            // When resources are short the button stays visible but grey. Only res[0] is
            // displayed, as its absolute count, so a count of -15 shows "15".
            use.buttonSpeedUp.spr[1].spriteName = enough ? "Button1" : "Button1_gray";
            use.buttonSpeedUp.spr[0].spriteName = res[0].type.ToString();
            use.buttonSpeedUp.label[0].text = Mathf.Abs(res[0].count).ToString();
        }
        else
            use.buttonSpeedUp.Show = false;
    }

    public int minValue = 10;
    public int maxValue = 300;
    public UISprite sliderProgressUI;
    public UILabel labelProgressUI;

    public static float progressValue
    {
        set
        {
            // Width is maxValue × value, rounded up, but never below minValue. For example, 0.5
            // gives a width of 150 and "50%", and 0 gives a width of 10 and "0%".
            int val = Mathf.CeilToInt(use.maxValue * value);
            if (val < use.minValue) val = use.minValue;
            use.sliderProgressUI.width = val;
            int valIndicator = Mathf.RoundToInt(100 * value);
            use.labelProgressUI.text = valIndicator + "%";
        }
    }

    public static string progressText
    {
        set
        {
            // Writes over the same label that progressValue uses for the percentage.
            use.labelProgressUI.text = value;
        }
    }

    public UILabel title;

    public static mProcess use;

    public void StartInit()
    {
        use = this;
        startColorLabels = buttonSpeedUp.label[0].color;
    }
}
