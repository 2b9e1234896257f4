/*
 * Shared definitions for the game. EventID names the messages sent with PostEvent and
 * RegisterListener. The structs either carry data with those messages or hold stat records edited
 * in the Unity inspector. ShopManager fills an Info and posts it under OnDragCardCharacter, and
 * UIMananger casts it back; InforSound travels with OnPlaySound.
 */
using System;
using UnityEngine;

/// <summary>
/// Each value is explicit, so an ID keeps its number if members are reordered; None is 0, the
/// default of an unset field.
/// </summary>
public enum EventID {
    None = 0,
    OnPlaySound = 1,

    OnDragCardCharacter = 2,

    OnChangeBarHpMC = 3,
    OnChangeBarManaMC = 4,
    OnChangeBarHPBoss = 5,
    OnChangeCoin = 6,
    OnSkillMainCharacter = 7,

    OnDieMainCharacter = 8,

    OnSkillBoss = 9,
    OnNextBoss = 10,
    OnDieBoss = 11,
    OnPickItem = 12,

}
[Serializable]
public struct StatCharacterInformation {
    public string characterName;
    public int unlockLevel;
    /// <summary>
    /// ShopManager checks coins against this price when buying, and UIMananger shows 0 as FREE.
    /// </summary>
    public int unlockPrice;
    public int statAttack;
    public int statDefence;
    public int statHP;
    public int statMana;
    public int statHPMax;
    public int statManaMax;
    public int regenerateManaPerSecond;
    public int manaCostSkill0;
    public int manaCostSkill1;
    public int manaCostSkill2;
    public int manaCostSkill3;
    public int manaCostSkill4;
    public float moveSpeed;
    public bool isArmor;
    public Sprite selectIcon;
    public GameObject prefabs;

}
[Serializable]
public struct StatBossInformation {
    public string bossName;
    public int unlockLevel;
    public int statAttack;
    public int statDefence;
    public int statHP;
    public int statHPMax;
    public int skill0_TimeCooldown;
    public int skill1_TimeCooldown;
    public float moveSpeed;
    public float timeDelay_Move;
    public float timeDelay_Skill;
    public Sprite selectIcon;
    public GameObject prefabs;
}
/// <summary>
/// Not marked serializable; a receiver must cast the event parameter back to exactly this struct
/// type.
/// </summary>
public struct Info {
    public string txtName;
    public int valuePrice;
    public int valueAttack;
    public int valueDefence;
    public int valueHp;
    public int valueMana;
}
public struct UIHpMain {
    public int valueHp;
    public int valueHpMax;
}
public struct UIManaMain {
    public int valueMana;
    public int valueManaMax;
}
public struct UIHpBoss {
    public int valueHp;
    public int valueHpMax;
}
public struct InforSound {
    public int idSpeaker;
    public int idSound;
}

[Serializable]
public struct PlantInfomation {
    public string plantName;
    public int unlockLevel;
    public int consumePrice;
    public int growthDuration;
    public Sprite selectIcon;
    public GameObject prefab;
}
