/*
 * On each enable, shows one sprite per level of grade 0, stage 0, using the stored star count as
 * the index into starSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarActiveManager : MonoBehaviour
{
    public Image[] LevelStars;
    public Sprite[] starSprite;

    private void OnEnable()
    {
        for (int i = 0; i < StarDataManager.MAX_LEVEL; i++)
        {
            LevelStars[i].sprite = starSprite[StarDataManager.Instance.StarDatas[0, 0, i]];
        }
    }
}
