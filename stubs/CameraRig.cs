// Stand-ins for the camera rig and mini-map assets: the camera's target, and a mini-map that
// follows the vehicle named by the Vehicle pref, the way bl_MMCompass.ChangeTarget picks it.
using UnityEngine;

public class AutoCam : MonoBehaviour
{
    public static AutoCam Instance;
    public Transform target;

    void Awake()
    {
        Instance = this;
    }
}

public class bl_MiniMap : MonoBehaviour
{
    public static bl_MiniMap instance;
    public Transform Target;

    void Awake()
    {
        instance = this;
    }

    public void ChangeTarget()
    {
        string vehicle = PlayerPrefs.GetString("Vehicle");
        GameObject go = GameObject.Find(vehicle == "Combiner" ? "Combiner1" : vehicle);
        if (go != null)
            Target = go.transform;
    }
}
