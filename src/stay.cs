using UnityEngine;

/// <summary>
/// The parking spot of a level: the player's car staying in it ends the parking run, as a rule
/// break when a penalty was taken on the way, else as a completed level.
/// </summary>
public class stay : MonoBehaviour
{
    public static bool alert;

    void OnTriggerStay(Collider col)
    {
        if (gameplay.notpark)
        {
            alert = true;
        }
        else
        {
            gameplay.complete = true;
        }
    }
}
