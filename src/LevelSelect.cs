/*
 * Builds the level list from one template icon. Finished levels look finished, the first
 * unfinished level is marked current, and every later unfinished level has its button disabled.
 * Clicking a playable icon loads that level's scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class LevelSelect : MonoBehaviour
{
    public LevelIcon LevelIconPrefab;
    public int LevelMax = 30;
    void Start()
    {
        var tar = LevelIconPrefab.transform.parent;
        var curShow = false;
        for (int i = 1; i <= LevelMax; i++)
        {
            var level = Instantiate(LevelIconPrefab);
            level.GetComponentInChildren<Text>().text = i.ToString();
            level.transform.SetParent(tar);
            level.name = i.ToString();
            level.gameObject.SetActive(true);
            level.transform.position = LevelIconPrefab.transform.position;
            level.transform.localScale = Vector3.one;
            // A for-loop variable is shared by all iterations, so copying i into c gives each
            // click handler its own level number.
            int c = i;
            var levelSaveInfo = SingleMono<GameManager>.Instance.saveData.levelSaveInfos.FirstOrDefault(q => q.level == i);
            if (levelSaveInfo != null && levelSaveInfo.Finish)
            {
                level.OnFinish();
            }
            else
            {
                // Only the first unfinished level is playable; later ones skip the click handler.
                if (!curShow)
                {
                    curShow = true;
                    level.OnCur();
                }
                else
                {
                    level.GetComponent<Button>().enabled = false;
                    continue;
                }
            }
            level.GetComponent<Button>().onClick.AddListener(() =>
            {
                LoadLevel(c);
            });
        }
    }
    public static void LoadLevel(int l)
    {
        // Scene names are zero-padded to three digits, so level 7 loads "Level007".
        var loadTarget = "Level" + l.ToString("000");
        print(loadTarget);
        // Set before loading so that GameManager.LevelPass records the right level.
        SingleMono<GameManager>.Instance.curLevel = l;
        SceneManager.LoadScene(loadTarget);
    }
}
