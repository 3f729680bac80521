/*
 * Adds only a Data menu asset entry to QualityDataBase.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "QualityData", menuName = "Data/QualityData")]
public class QualityData : QualityDataBase
{
}
