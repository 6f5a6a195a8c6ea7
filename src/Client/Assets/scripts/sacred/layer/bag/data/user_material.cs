/*
 * Pairs a server material record with its table entry, fetched by material id in the constructor,
 * which throws on a null record.
 */
using UnityEngine;
using System;

public class user_material
{
    public PlayerMateriallnfo materialInfo;
    public cap_material materialDetail;

    public user_material(PlayerMateriallnfo info)
    {
        if (info == null)
        {
            throw new Exception("init user_material fail ,PlayerMateriallnfo is null");
        }
        materialInfo = info;
        materialDetail = PersistenceGameData.GetInstance().GetMaterialById(info.materiallnfo.materialId);
    }
}
