using UnityEngine;

/// <summary>
/// Raises OnUpdateEvent every frame. HttpDataAPI.SaveData waits on it for the upload to finish,
/// so each scene that uploads holds one.
/// </summary>
public class UpdateEvent : MonoBehaviour
{
    public delegate void MainEventHandler(GameObject e);

    public static event MainEventHandler OnUpdateEvent;

    void Update()
    {
        if (OnUpdateEvent != null)
        {
            OnUpdateEvent(gameObject);
        }
    }
}
