/*
 * Publishes the scene's camera through a static Instance that the last Awake to run sets.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public static CameraManager Instance;

    public Camera MainCamera;

    void Awake()
    {
        Instance = this;
    }
}
