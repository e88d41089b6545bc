// Stand-in for the mini-map asset's bl_MiniMap: the instance it registers when it wakes, and the
// object the map follows. Nothing is drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public static bl_MiniMap bl_miniInstance;
    public GameObject m_Target;

    void Awake()
    {
        bl_miniInstance = this;
    }
}
