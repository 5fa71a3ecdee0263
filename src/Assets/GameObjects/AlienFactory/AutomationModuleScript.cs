/*
 * Runs a machine that each frame may mine one resource into its own store, then moves its whole
 * store, all three resources, into the store of the machine whose node its OutNode is connected
 * to.
 */
using UnityEngine;

public class AutomationModuleScript : MonoBehaviour
{
    public int ThisPlanetID;
    public bool IsMaintained = true;
    public AllResourceStorage ThisMachineResources = new AllResourceStorage();

    //-1 not a mine, 0 energy, 1 metal, 2 ice
    public int MineType = -1;
    public float MineRate = 1f;
    public GameObject OutNode;

    void Update()
    {
        // Mining scales with frame time, so MineRate 1 over a 0.02 s frame adds 0.02; MineType -1,
        // or any value other than 0 to 2, mines nothing.
        if (MineType == 0)
        {
            ThisMachineResources.EnergyStorage.AddValue(MineRate * Time.deltaTime);
        }
        if (MineType == 1)
        {
            ThisMachineResources.MetalStorage.AddValue(MineRate * Time.deltaTime);
        }
        if (MineType == 2)
        {
            ThisMachineResources.IceStorage.AddValue(MineRate * Time.deltaTime);
        }

        if (OutNode != null && OutNode.GetComponent<AutomationNodeScript>().HasConnection && OutNode.GetComponent<AutomationNodeScript>().ConnectionNode != null)
        {
            AllResourceStorage Other = OutNode.GetComponent<AutomationNodeScript>().ConnectionNode.GetComponent<AutomationNodeScript>().ParentMachine.GetComponent<AutomationModuleScript>().ThisMachineResources;
            ThisMachineResources.EnergyStorage.MoveAllTo(Other.EnergyStorage);
            ThisMachineResources.MetalStorage.MoveAllTo(Other.MetalStorage);
            ThisMachineResources.IceStorage.MoveAllTo(Other.IceStorage);
        }
    }
}
