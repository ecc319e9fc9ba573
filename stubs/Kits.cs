// Stand-ins for outside kits, with the fields the scripts use: the weapon kit's Gun, the
// helicopter's FollowTargetCamera and the minimap's MapCanvasController.
using UnityEngine;

public class Gun : MonoBehaviour
{
    public bool Zooming;
    public int IndexZoom;
}

public class FollowTargetCamera : MonoBehaviour
{
}

public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}
