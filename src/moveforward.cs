using UnityEngine;

public class moveforward : MonoBehaviour
{
    /// <summary>
    /// Raised to ask SceneGenerator for the next environment chunk.
    /// </summary>
    public static bool environmentCheck;

    // The car driving into this chunk asks for the next one.
    void OnTriggerEnter(Collider col)
    {
        environmentCheck = true;
    }
}
