/*
 * Spawns one clone of each robot prefab at its matching spawn point, gives the first eleven clones
 * the path container and health bar from the matching EnemyPath objects, then points AiRobot at
 * those clones. Awake publishes the instance through AiRoboIns, which RobotOn uses. In free mode,
 * one second after Start it hides every robot and shows only as many as GlobalScripts.totalenemy.
 */
using UnityEngine;


public class AIRobotManag : MonoBehaviour
{

    private GameObject Target;    
    private bool RobotOff;

    public GameObject[] AiRobot;
    public GameObject[] Spwanpoint;

    private bool RobotON = true;

    [HideInInspector]
    public GameObject[] AiRobotClone =new GameObject[15];

    public static AIRobotManag AiRoboIns;

    public GameObject[] EnemyPath;
    public GameObject EnemyAi;
   

    private void Awake()
    {
        AiRoboIns = this;

    }
    void Start()
    {
        print("Robot instantiate ho rhy hain");
        Target = GameObject.FindWithTag("Player");
        print("target is :" + Target);
        print("Robot instantiate ");
        RobotInstan();
       
        // From here on AiRobot holds the spawned scene instances, not the prefabs, so RobotOn
        // toggles live robots.
        for (int i = 0; i < AiRobot.Length; i++)
        {
            AiRobot[i] = AiRobotClone[i];
        }
        if(!GlobalScripts.modeSelection)        
            freemod = false;            
        if(freemod)
        Invoke("RobotOn",1);


    }

    /// <summary>
    /// Starts true and is cleared in Start when GlobalScripts.modeSelection is false, which stops
    /// RobotOn from being scheduled.
    /// </summary>
    private bool freemod=true;

    void RobotInstan()
    {
        for (int i = 0; i < AiRobot.Length; i++)
        {
            AiRobotClone[i] = Instantiate(AiRobot[i], Spwanpoint[i].transform.position, Spwanpoint[i].transform.rotation);
        }
        // Runs exactly 11 times, so AiRobot (and therefore the clone slots) and EnemyPath each
        // need at least 11 entries.
        for (int i = 0; i < 11; i++)
        {
               
        AiRobotClone[i].GetComponent<hoMove>().pathContainer = EnemyPath[i].GetComponent<hoMove>().pathContainer;
            AiRobotClone[i].GetComponent<DamageManager>().HealthBar = EnemyPath[i].GetComponent<DamageManager>().HealthBar;
            Destroy(EnemyAi);

        }
    }
    void RobotOn()
    {
        for(int  j=0; j<AiRoboIns.AiRobot.Length; j++)
        {
            AiRoboIns.AiRobot[j].SetActive(false);
        }

        // Shows robots 0 to totalenemy−1; for example, 4 shows indices 0–3. totalenemy must not
        // exceed AiRobot.Length.
        for(int i=0; i<GlobalScripts.totalenemy; i++)
        {    print("total enemy value : "+GlobalScripts.totalenemy);
            AiRoboIns.AiRobot[i].SetActive(true);
        }
    }


}
