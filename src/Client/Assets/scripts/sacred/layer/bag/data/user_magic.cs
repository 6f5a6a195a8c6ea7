/*
 * Wraps a server magic record with its table entry, fetched by magic id in the constructor, which
 * throws on a null record.
 */
using UnityEngine;
using System;

public class user_magic
{
    public PlayerMagicInfo magicInfo;
    public cap_magic magicDetail;
    
    public user_magic(PlayerMagicInfo info)
    {
        if (info == null)
        {
            throw new Exception("init user_magic fail ,PlayerMagicInfo is null");
        }

        magicInfo = info;
        magicDetail = PersistenceGameData.GetInstance().GetMagicById(info.magicInfo.magicId);
    }
}
