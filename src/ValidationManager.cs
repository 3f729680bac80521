/*
 * Verifies store purchase receipts against a remote server. A caller such as PurchaseManager sets
 * the URLs, subscribes to the static OnVerifyStart, OnVerifyComplete and OnVerifyError events,
 * then calls Verify, which starts the Check coroutine. Check posts the receipt, bundle identifier
 * and product ID as a form, parses the JSON reply into JSONValidationResultData and raises
 * complete or error depending on its valid flag. Local failures reuse codes from the status table.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;

/// <summary>
/// JsonUtility fills these fields from the server reply by matching field names.
/// </summary>
[Serializable]
public class JSONValidationPurchaseData
{
    public string bundleId;
    public string orderId;
    public string transactionId;
    public string productId;
    public string purchaseDate;
    public string quantity;
    public string expirationDate;
}

[Serializable]
public class JSONValidationResultData
{
    public bool valid;
    public int status;
    public string message;
    public List<JSONValidationPurchaseData> purchaseData;
}

// 인앱 결제 영수증 검증 매니저
public class ValidationManager : MonoBehaviour
{
    private static ValidationManager _instance;

    /// <summary>
    /// These URLs are set at runtime by the caller and are not saved with the component; Check
    /// posts only to verifyUrlAndroid.
    /// </summary>
    [NonSerialized]
    public string verifyUrlIos;
    [NonSerialized]
    public string verifyUrlAndroid;

    public TextAsset receiptIos;
    public TextAsset receiptAndroid;

    /// <summary>
    /// Codes 21000 to 21008 carry App Store receipt status texts and the rest are module codes;
    /// Check itself builds errors only with 4000 and 4100.
    /// </summary>
    private readonly Dictionary<int, string> _statusMessage = new Dictionary<int, string>() {
                {21000, "The App Store could not read the JSON object you provided."},
                {21002, "The data in the receipt-data property was malformed or missing."},
                {21003, "The receipt could not be authenticated."},
                {21004, "The shared secret you provided does not match the shared secret on file for your account."},
                {21005, "The receipt server is not currently available."},
                {21006, "This receipt is valid but the subscription has expired. When this status code is returned to your server, the receipt data is also decoded and returned as part of the response."},
                {21007, "This receipt is from the test environment, but it was sent to the production environment for verification. Send it to the test environment instead."},
                {21008, "This receipt is from the production environment, but it was sent to the test environment for verification. Send it to the production environment instead."},
                {3000, "in-app-purchase module happened the error during setup."},
                {3100, "The product Id or bundle Id is not collect."},
                {4000, "can't connect host."},
                {4100, "format exception, invalid length"},
                {4200, "already exist, same receipt"}
            };

    /// <summary>
    /// Returns the cached instance, otherwise an existing one found in the scene, otherwise a new
    /// GameObject with this component; a newly created instance has no URLs set.
    /// </summary>
    public static ValidationManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<ValidationManager>();
            if (_instance == null)
            {
                GameObject validationManager = new GameObject("ValidationManager");
                _instance = validationManager.AddComponent<ValidationManager>();
            }

            return _instance;
        }

        return _instance;
    }

    /// <summary>
    /// 안드로이드 전용
    /// </summary>
    /// <param name="payload"></param>
    public void Verify(String payload, String productID)
    {
        // Posts the payload exactly as given, without wrapping.
        StartCoroutine(Check(payload, productID));
    }

    public void Verify(String json, String signature, String productID)
    {
        // The JSON is spliced in unquoted, so it must already be a JSON value, and the signature
        // goes between quotes unchanged; json {"a":1} with signature xyz becomes
        // {"data":{"a":1},"signature":"xyz"}.
        String payload = "{\"data\":" + json + ",\"signature\":\"" + signature + "\"}";
        StartCoroutine(Check(payload, productID));
    }


    /// <summary>
    /// These events are static, so subscribers are shared by every instance and must detach to stop
    /// receiving calls.
    /// </summary>
    public static System.Action OnVerifyStart;
    public static System.Action<JSONValidationResultData> OnVerifyComplete;
    public static System.Action<JSONValidationResultData> OnVerifyError;

    IEnumerator Check(string receiptData, string productID)
    {
        if (OnVerifyStart != null)
        {
            OnVerifyStart();
        }

        string receiptTrimData = null;

        receiptTrimData = receiptData;

        // receiptTrimData is null only when the caller passed null, which is reported as status
        // 4100 without any request.
        if (receiptTrimData == null)
        {
            if (OnVerifyError != null)
            {
                JSONValidationResultData json = new JSONValidationResultData();
                json.valid = false;
                json.status = 4100;
                json.message = _statusMessage[4100];

                OnVerifyError(json);
            }
            yield return null;
        }
        else
        {
            WWWForm form = new WWWForm();

            // The server receives three form fields: the receipt, the app's bundle identifier and
            // the product ID.
            form.AddField("receipt", receiptTrimData);
            form.AddField("bundleId", Application.identifier);
            form.AddField("productId", productID);

            // The using block disposes the request after the reply is handled, whichever branch
            // runs.
            using (UnityWebRequest request = UnityWebRequest.Post(verifyUrlAndroid, form))
            {
                // The coroutine resumes only after the request finishes or fails.
                yield return request.Send();

                // Any connection or HTTP error becomes status 4000 with the local message, and the
                // response body is not read.
                if (!string.IsNullOrEmpty(request.error))
                {
                    Debug.Log("Error host connection : " + request.error);
                    if (OnVerifyError != null)
                    {
                        JSONValidationResultData json = new JSONValidationResultData();
                        json.valid = false;
                        json.status = 4000;
                        json.message = _statusMessage[4000];
                        OnVerifyError(json);
                    }
                }
                else
                {
                    // The server's own valid, status and message values are passed on unchanged; a
                    // body that is not JSON makes FromJson throw, which ends the coroutine with
                    // neither event raised.
                    JSONValidationResultData response = JsonUtility.FromJson<JSONValidationResultData>(request.downloadHandler.text);

                    if (response.valid)
                    {
                        if (OnVerifyComplete != null)
                        {
                            OnVerifyComplete(response);
                        }
                    }
                    else
                    {
                        if (OnVerifyError != null)
                        {
                            OnVerifyError(response);
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Returns the cleaned text re-encoded as canonical base64, or null when it is not valid
    /// base64.
    /// </summary>
    string TrimDataForBase64(string txt)
    {
        try
        {
            byte[] receiptData = Convert.FromBase64String(RemoveInvalidChars(txt));
            return Convert.ToBase64String(receiptData);
        }
        catch (FormatException e)
        {

            Debug.Log(e.Message);
            return null;
        }

    }

    private String RemoveInvalidChars(string strSource)
    {
        // Keeps only digits, letters, '=', '+' and '/': 'ab cd\n' becomes 'abcd', while a result
        // such as 'abcde' has an invalid base64 length, so FromBase64String throws and the caller
        // returns null.
        string strResult = Regex.Replace(strSource, "[^0-9a-zA-Z=+\\/]", string.Empty);
        return strResult;
    }
}
