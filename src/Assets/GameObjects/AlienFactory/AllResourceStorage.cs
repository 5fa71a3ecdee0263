/*
 * Keeps float stocks of energy, metal and ice that machines add to, test, take from and hand on in
 * full.
 */
using System;

[Serializable]
public class ResourceStorage
{
    public float Value;

    public float GetValue()
    {
        return Value;
    }

    public void AddValue(float amount)
    {
        Value += amount;
    }

    /// <summary>
    /// With remove false this only tests; an amount equal to Value succeeds, so Value 5 less 5
    /// leaves 0.
    /// </summary>
    public bool TryRemoveValue(float amount, bool remove)
    {
        if (Value < amount)
        {
            return false;
        }
        if (remove)
        {
            Value -= amount;
        }
        return true;
    }

    public void MoveAllTo(ResourceStorage other)
    {
        other.AddValue(Value);
        Value = 0;
    }
}

[Serializable]
public class AllResourceStorage
{
    public ResourceStorage EnergyStorage = new ResourceStorage();
    public ResourceStorage MetalStorage = new ResourceStorage();
    public ResourceStorage IceStorage = new ResourceStorage();
}
