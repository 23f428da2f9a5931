// Stand-in for the Control Freak touch-input library (CFInput), which cannot be had here. It answers
// from what the host holds down (UnityEngine.Input.held), and only while the touch-control object
// is active.
using UnityEngine;

public static class CFInput
{
    /// <summary>The touch-control object of the scene; set by the host that builds it.</summary>
    public static GameObject control;

    static bool Touch(string name) => control != null && control.activeInHierarchy && Input.held.Contains(name);

    public static bool GetKey(KeyCode key) => Touch(key.ToString());

    public static bool GetButton(string button) => Touch(button);
}
