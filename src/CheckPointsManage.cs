/*
 * Spawns the current level's checkpoint prefabs into checkpointPreb so that CheckPoints and
 * ArrowDirection can reach them through checkpoint_ins. The level index picks the position array:
 * 2 uses CheckPointPosition, 5 uses Level2, 7 uses Level6 and 9 uses Level8. In any other level
 * the array stays full of nulls.
 */
using UnityEngine;

public class CheckPointsManage : MonoBehaviour
{
    public GameObject[] Checkpoints;
    public GameObject[] CheckPointPosition;
    public GameObject[] Level2;
    public GameObject[] Level6;
    public GameObject[] Level8;
    [HideInInspector]
    public GameObject[] checkpointPreb;
    public static CheckPointsManage checkpoint_ins;



    void Awake()
    {
        checkpoint_ins = this;
    }
    void Start()
    {
        // Sized by GlobalScripts.TotalCheckpoint, so Checkpoints and the chosen position array
        // must each hold at least that many entries.
        checkpointPreb = new GameObject[GlobalScripts.TotalCheckpoint];

        if (GlobalScripts.CurrLevelIndex == 2)
        {
            for (int i = 0; i < GlobalScripts.TotalCheckpoint; i++)
            {
                // Prefab i goes to position i, taking both position and rotation from the marker
                // object.
                checkpointPreb[i] = Instantiate(Checkpoints[i], CheckPointPosition[i].transform.position, CheckPointPosition[i].transform.rotation);
            }
        }
        if (GlobalScripts.CurrLevelIndex == 5)
        {
            for (int i = 0; i < GlobalScripts.TotalCheckpoint; i++)
            {
                checkpointPreb[i] = Instantiate(Checkpoints[i], Level2[i].transform.position, Level2[i].transform.rotation);
            }
        }
        if (GlobalScripts.CurrLevelIndex == 7)
        {
            for (int i = 0; i < GlobalScripts.TotalCheckpoint; i++)
            {
                checkpointPreb[i] = Instantiate(Checkpoints[i], Level6[i].transform.position, Level6[i].transform.rotation);
            }
        }
        if (GlobalScripts.CurrLevelIndex == 9)
        {
            for (int i = 0; i < GlobalScripts.TotalCheckpoint; i++)
            {
                checkpointPreb[i] = Instantiate(Checkpoints[i], Level8[i].transform.position, Level8[i].transform.rotation);
            }
        }



    }


}
