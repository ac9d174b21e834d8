using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slice of the roulette wheel, laid out from its reward.
/// </summary>
public class RoulettePart_water : MonoBehaviour
{
    public Image image;
    public Image icon;
    public Text text;

    public void Set(RouletteUI_water.RewardData reward)
    {
        // Turned like the partitions, so the slice starts at its accumulated probability.
        transform.localRotation = Quaternion.Euler(0, 0, -reward.accumulationProb * 360.0f);
        image.fillAmount = reward.probability;
        image.color = reward.baseColor;
        icon.sprite = reward.icon;
        text.text = reward.text;
        text.color = reward.textColor;
    }
}
