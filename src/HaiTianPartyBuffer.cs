/*
 * A Buffer subclass with an empty constructor and no other members.
 */
using valsano.Core;
using UnityEngine;

public class HaiTianPartyBuffer : Buffer
{
    public HaiTianPartyBuffer()
    {
    }
}
