/*
 * Rebuilds a UI row showing a skin's snake: up to 65 images placed 60 units apart and centred on
 * zero, labelled with the uncapped level.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class SnakeDisplayer : MonoBehaviour
{
    public TextMeshProUGUI levelText;
    public RectTransform snakeHolder;

    public void Setup(int level, SkinData skinData)
    {
        foreach(var child in snakeHolder)
        {
            Destroy(((RectTransform)child).gameObject);
        }

        levelText.text = "x" + level;

        if (level > 65)
            level = 65;

        float start = -(level-1) * 60f / 2f;
        for (int i = 0; i < level; i++)
        {
            GameObject go = new GameObject();
            RectTransform rt = go.AddComponent<RectTransform>();
            Image img = go.AddComponent<Image>();

            if (i == 0) img.sprite = skinData.headSprite;
            else img.sprite = skinData.GetBodySpriteByIndex(i);

            rt.SetParent(snakeHolder, false);
            rt.SetLocalX(start);
            rt.DORotate(new Vector3(0, 0, 90), 0, RotateMode.Fast);
            // Each new image moves to the start of the sibling order, so later body images draw
            // behind earlier ones and the head ends up on top.
            rt.SetSiblingIndex(0);

            start += 60;
        }
        // Scale is 400 / (30 × level), capped at 0.6: 10 parts give 1.33, which is capped to 0.6,
        // and 65 parts give about 0.21.
        float scale = 400f / (30f * level);
        if (scale > 0.6f) scale = 0.6f;
        snakeHolder.transform.DOScale(scale, 0f);
        
    }
}
