/*
 * Counts checkpoints as this object enters their triggers, hides each one it touches, shows the
 * next and opens the success dialog near the end of the list.
 */
using UnityEngine;

public class CheckPoints : MonoBehaviour
{

    int checkPoint;
  [HideInInspector]
    public int m_currentPoint;
    public static CheckPoints checkpoint_ins;
    /// <summary>
    /// Stays true until the success dialog opens; after that, touching a checkpoint still hides it
    /// but no longer moves the counter.
    /// </summary>
    private bool missionComplete = true;
    void Awake()
    {
        checkpoint_ins = this;
    }

    void OnCollisionEnter(Collision collision)
    {

    }

    void OnTriggerEnter(Collider other)
    {


        if (other.gameObject.tag == "CheckPoint")
        {
            other.gameObject.SetActive(false);
           
            if (missionComplete)
            {
                m_currentPoint++;
                CheckPointsManage.checkpoint_ins.checkpointPreb[m_currentPoint].SetActive(true);
            }

            // With TotalCheckpoint 3, the second checkpoint lifts m_currentPoint to 2, and 3 ==
            // 2+1 opens the dialog.
            if (GlobalScripts.TotalCheckpoint == m_currentPoint + 1)
            {

                GameDialogs_robot325.instance.Dia_Success();
                missionComplete = false;
            }

        }

    }


}
