using UnityEngine;

public class ResourceConfig
{    
    public const string DEFAULT_ERROR_IMAGE="Image/DefaultImage/Imageerror";        
    /// <summary>
    /// Prefix that turns a local path into a file URL.
    /// </summary>
    public const string WWW_FILE ="file://";

    public const string DEFAULT_CHARACTER_PREFAB_FOLDER = "Prefab/Character";
    public const string DEFAULT_BUFF_PREFAB_FOLDER = "Prefab/Buff";
    public const string DEFAULT_BG_PREFAB_FOLDER = "Prefab/BattleGround";
    public const string DEFAULT_SKILL_PREFAB_FOLDER = "Prefab/Skill";

    public const string DEFAULT_ICON_FOLDER = "Icon";
    public const string DEFAULT_PLAYER_ICON_FOLDER = "Image/Player/Icon";
    public const string DEFAULT_OLD_PLAYER_PORTRAIT_FOLDER = "Image/Player/OldPortrait";
    public const string DEFAULT_PLAYER_PORTRAIT_FOLDER = "Image/Player/Portrait";
    public const string DEFAULT_NPC_PORTRAIT_FOLDER = "Image/NPC/Portrait";
    public const string DEFAULT_FULL_SCREEN_BG_FOLDER = "Image/BG";
    public const string DEFAULT_PLANT_MODEL_BG_FOLDER = "Image/BG/PlantModelBg";
    ///<summary>
    ///音效资源加载时的路径
    ///</summary>
    public const string DEFAULT_SOUND_FOLDER = "Sound";
}
