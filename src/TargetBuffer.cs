/*
 * Extends Buffer with a shop ID, a level, and LargeValue speed and profit multipliers that default
 * to 1, and compares two instances by these four fields.
 */
using valsano.Core;
using UnityEngine;

public class TargetBuffer : Buffer
{
    public int ShopID;
    public LargeValue Speed = 1;
    public LargeValue Profit = 1;
    public int Level;

    /// <summary>
    /// Reference checks come first, so two nulls are equal and one null is not. Speed and Profit
    /// then compare with LargeValue ==, which rescales both sides.
    /// </summary>
    public static bool operator ==(TargetBuffer data1, TargetBuffer data2)
    {
        if (object.ReferenceEquals(data1, data2))
            return true;
        if (object.ReferenceEquals(data1, null) || object.ReferenceEquals(data2, null))
            return false;
        if (data1.ShopID == data2.ShopID
            && data1.Speed == data2.Speed
            && data1.Profit == data2.Profit
            && data1.Level == data2.Level
            )
            return true;
        else
            return false;
    }

    public static bool operator !=(TargetBuffer data1, TargetBuffer data2)
    {
        return !(data1 == data2);
    }
}
