/*
 * Asset describing one purchasable product: store product type, name, default price and per-store
 * IDs, with ProductID always returning the Play Store ID.
 */
using UnityEngine;
using UnityEngine.Purchasing;

[System.Serializable]
[CreateAssetMenu(fileName = "ProductData", menuName = "Data/ProductData")]
public class ProductData : ScriptableObject
{
    public ProductType productType;
    public string name = string.Empty;
    public float price = 2f;
    public string appstoreID = string.Empty;
    public string playstoreID = string.Empty;


    /// <summary>
    /// These four fields are runtime-only because NonSerialized keeps them out of the asset, so
    /// each starts as an empty string rather than being loaded.
    /// </summary>
    [System.NonSerialized]
    public string receipt = string.Empty;
    [System.NonSerialized]
    public string receiptPayload = string.Empty;
    [System.NonSerialized]
    public string signature = string.Empty;
    [System.NonSerialized]
    public string localizedPriceString = string.Empty;

    public string ProductID
    {
        get
        {
            return playstoreID;
        }
    }
}
