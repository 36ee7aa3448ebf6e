/*
 * Rebuilds a grid of score rows from the user score list loaded through the game controller,
 * sorted by victory points.
 */
using UnityEngine;

/// <summary>
/// update relies on the UIGrid that this attribute guarantees is present.
/// </summary>
[RequireComponent(typeof(UIGrid))]
public class ScoreList : MonoBehaviour
{
    public ScoreEntry scoreEntryPrefabs;
    
    // Use this for initialization
    void Start ()
    {
        update();
    }
    
    public void update()
    {
        UserScoreList scoreList = MonoSingleton<GameController>.Instance.loadUserScoreList();
        // When loading yields no list, the existing rows are left in place.
        if (scoreList == null) {
            return;
        }
        clear();
        UIGrid gridLayout = GetComponent<UIGrid>();
        int n = scoreList.count;
        scoreList.sortByVP();
        for (int i=0; i < n; i++) {
            ScoreEntry entry = Instantiate(scoreEntryPrefabs) as ScoreEntry;
            if (entry != null) {
                entry.setScore(scoreList[i]);
                entry.transform.parent = transform;
                entry.transform.localScale = transform.localScale;
                entry.transform.position = transform.localScale;
            }
        }
        gridLayout.Reposition();
    }
    
    public void clear() {
        // The count is captured first and child 0 is destroyed each time, because DestroyImmediate
        // shifts the remaining children down.
        int childCount = transform.childCount;
        for (int i=0; i < childCount; i++) {
            DestroyImmediate(transform.GetChild(0).gameObject);
        }
    }
}
