/*
 * Abstract base component holding a vehicle's fuel, reverse and tool-attachment state, its
 * attached tool and ToolsHandler, truck capacity counts, and speed and torque limits.
 */
using UnityEngine;

public abstract class VehicleProperties : MonoBehaviour {

    public float mf_PetrolCapacity;
    public float mf_PetrolAvaliable;
    public float mf_PetrolAvaliablePercentage;
    public bool mb_IsReverse;
    public bool mb_IsToolAttached;
    public bool mb_IsToolStartActivityVisible;
    public bool mb_IsToolStartActivityFarming;

    [HideInInspector]
    public GameObject mg_AttachedTool;
    [HideInInspector]
    public ToolsHandler ms_ToolsHandler;

    //###########unloading purpose
    [Space(30)]
    public int mi_TotalCapacityOfTruck;
    public int mi_FilledCapacityOfTruck;

    /// <summary>
    /// Anyone can read these, but only derived classes can set them.
    /// </summary>
    public float mf_MaxSpeed { get; protected set; }
    public float mf_MinTorque { get; protected set; }
    public float mf_MaxTorque { get; protected set; }


}
