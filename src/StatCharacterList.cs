/*
 * Asset holding the character stat entries, created from the GameConfiguration menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "StatCharacterList", menuName = "GameConfiguration/StatCharacterList", order = 1)]
public class StatCharacterList : ScriptableObject
{
    public StatCharacterInformation[] statCharacterInformation;
}
