using UnityEngine;

public class TSTrafficLightGroupManager : MonoBehaviour
{
    /// <summary>
    /// Green and yellow phase lengths, editable per group in the Inspector.
    /// </summary>
    public float greenLightTime = 25f; //Can be modified to your needs.
    public float yellowLightTime = 5f; //Can be modified to your needs.
}
