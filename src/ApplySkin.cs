/*
 * At start, copies the sprites of the currently selected skin onto a set of UI images, taking the
 * skin from the noodle list or the Wan list according to skinType.
 */
using UnityEngine;
using UnityEngine.UI;

public class ApplySkin : MonoBehaviour
{
    public enum SkinType
    {
        Noodle,
        Wan1,
        Wan2,
    }
    public Image[] images;
    public LineRenderer lineRenderer;
    public SkinType skinType;
    private void Start()
    {
        var gameManager = SingleMono<GameManager>.Instance;
        var pics = skinType == SkinType.Noodle ? gameManager.skinInfosNoodle[gameManager.saveData.curSkinNoodle].pics : gameManager.skinInfosWan[gameManager.saveData.curSkinWan].pics;

        // Wan2 starts two sprites in and copies as many as both sides allow. With 5 pics and 2
        // images, min(3, 2) = 2 gives images[0] = pics[2] and images[1] = pics[3].
        var stateSkipOffset = skinType == SkinType.Wan2 ? 2 : 0;
        for (int i = 0; i < (pics.Length - stateSkipOffset < images.Length ? pics.Length - stateSkipOffset : images.Length); i++)
        {
            images[i].sprite = pics[i + stateSkipOffset];
        }
        if (skinType == SkinType.Noodle)
        {
            // Noodle also textures its line with the whole texture behind its first sprite.
            lineRenderer.material.mainTexture = pics[0].texture;
        }
    }

}
