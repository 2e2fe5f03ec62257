using UnityEngine;

public class moveforward : MonoBehaviour
{
    /// <summary>
    /// Raised to ask SceneGenerator for the next environment chunk.
    /// </summary>
    public static bool environmentCheck;
}
