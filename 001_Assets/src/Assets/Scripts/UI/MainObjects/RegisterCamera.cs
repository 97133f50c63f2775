using UnityEngine;

/// <summary>
/// Регистрация камеры в Gui Camera
/// </summary>
[ExecuteInEditMode]
public class RegisterCamera : MonoBehaviour
{
    [SerializeField]
    private Camera mCamera;

    /// <summary>
    /// ExecuteInEditMode makes this Awake run in the editor as well as in play mode.
    /// </summary>
    private void Awake()
    {
        gCamera.Add = mCamera;
    }
}
