/*
 * One challenge entry: its start level, its goal level and its coin bonus.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class ChallengeDataItem
{
    public int startLevel;
    public int goalLevel;
    public int bonusPrice;
}
