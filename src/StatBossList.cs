/*
 * Asset holding the boss stat entries, created from the GameConfiguration menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "StatBossList", menuName = "GameConfiguration/StatBossList", order = 1)]
public class StatBossList : ScriptableObject
{
    public StatBossInformation[] statBossInformation;
}
