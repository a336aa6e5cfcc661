// Stand-in for the MiniMap package: the map, following its target.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}
