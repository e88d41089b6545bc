/*
 * In levels 2, 5, 7 and 9, shows the arrow for the selected vehicle and turns it every late frame
 * toward the checkpoint that CheckPoints marks as current. Start hides every arrow and copies the
 * spawned checkpoints out of CheckPointsManage.
 */
using UnityEngine;

public class ArrowDirection : MonoBehaviour
{
    public GameObject[] TargetCheckPoints;
    public GameObject[] Arrow;
     [HideInInspector]
    public bool ArrowTarget;
    public static ArrowDirection arrow_ins;

    // Use this for initialization
    void Start()
    {
        arrow_ins = this;


        for (int i = 0; i < Arrow.Length; i++)
        {
            Arrow[i].SetActive(false);
        }
        // Each of these four levels does the same thing; in any other level ArrowTarget stays
        // false and LateUpdate leaves the arrows alone.
        if (GlobalScripts.CurrLevelIndex == 2)
        {
            ArrowTarget = true;
            Arrow[VehicleSelection.activeObjectIdx].SetActive(true);
        }
        if (GlobalScripts.CurrLevelIndex == 5)
        {
            ArrowTarget = true;
            Arrow[VehicleSelection.activeObjectIdx].SetActive(true);
        }
        if (GlobalScripts.CurrLevelIndex == 7)
        {
            ArrowTarget = true;
            Arrow[VehicleSelection.activeObjectIdx].SetActive(true);
        }
        if (GlobalScripts.CurrLevelIndex == 9)
        {
            ArrowTarget = true;
            Arrow[VehicleSelection.activeObjectIdx].SetActive(true);
        }
        // Needs CheckPointsManage.checkpointPreb to be filled already, and TargetCheckPoints must
        // have room for TotalCheckpoint entries.
        for (int i = 0; i < GlobalScripts.TotalCheckpoint; i++)
        {
            TargetCheckPoints[i] = CheckPointsManage.checkpoint_ins.checkpointPreb[i];
        }

    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (ArrowTarget)
        {
            // m_currentPoint rises by one for each checkpoint reached, so the arrow moves on to
            // the next spawned checkpoint.
            Arrow[VehicleSelection.activeObjectIdx].transform.LookAt(TargetCheckPoints[CheckPoints.checkpoint_ins.m_currentPoint].transform);
        }
    }
}
