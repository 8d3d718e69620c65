/*
 * Owned accessories keyed by serial id, with one entry per serial.
 */
using System.Collections.Generic;

public class AccessoryInventory
{
    public Dictionary<ulong, AccessoryData> AccessoryDataDic = new Dictionary<ulong, AccessoryData>();


    public AccessoryData FindAccessory(ulong Accessory_serial)
    {
        AccessoryData AccessoryData;
        if (AccessoryDataDic.TryGetValue(Accessory_serial, out AccessoryData))
        {
            return AccessoryData;
        }

        return null;
    }

    /// <summary>
    /// Returns false and keeps the existing entry when the serial is already present.
    /// </summary>
    public bool AddAccessory(AccessoryData AccessoryData)
    {
        if (FindAccessory(AccessoryData.AccessorySerialID) == null)
        {
            AccessoryDataDic.Add(AccessoryData.AccessorySerialID, AccessoryData);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns whether an entry was removed. An unknown serial changes nothing.
    /// </summary>
    public bool DelAccessory(ulong Accessory_serial)
    {
        if (AccessoryDataDic.ContainsKey(Accessory_serial))
        {
            AccessoryDataDic.Remove(Accessory_serial);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each accessory's Remove runs before the dictionary is emptied, so the removal event is sent
    /// for every entry.
    /// </summary>
    public void Clear()
    {
        var emu = AccessoryDataDic.GetEnumerator();
        while (emu.MoveNext())
        {
            (emu.Current.Value as AccessoryData).Remove();
        }

        AccessoryDataDic.Clear();
    }
}
