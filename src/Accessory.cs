/*
 * Plain holder for one accessory's level, id, equip slot and list of ability definitions.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

public class Accessory
{
    public int       level { get; set; }
    public int       AccessoryId { get; set; }
    public int       slot { get; set; }
    public List<DefAbility>  abilitys;
}
