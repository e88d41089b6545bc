/*
 * Shows the success dialog on request; Awake stores the latest instance as the static one.
 */
using UnityEngine;

public class GameDialogs_robot325 : MonoBehaviour
{
    public static GameDialogs_robot325 instance;
    public GameObject SuccessDialog;

    void Awake()
    {
        instance = this;
    }

    public void Dia_Success()
    {
        SuccessDialog.SetActive(true);
    }
}
