/*
 * Asset that holds the ordered list of challenges.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
[CreateAssetMenu(fileName = "ChallengeData", menuName = "Data/ChallengeData")]
public class ChallengeData : ScriptableObject
{
    public ChallengeDataItem[] items;
}
