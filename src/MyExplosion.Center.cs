using UnityEngine;

public partial class MyExplosion
{
    /// <summary>
    /// Offset of the explosion's centre from this object's position.
    /// </summary>
    public Vector3 CenterOffset;
}
