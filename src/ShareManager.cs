using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShareManager : MonoBehaviour
{
    public void ShareMessage(string message)
    {
        MobileNative.ShareMessage(message);
    }

    public void ShareScreenShot(string message)
    {
        // Start CaptureAndShare Coroutine
        StartCoroutine(ShareScreenShotCoroutine(message));
    }

    IEnumerator ShareScreenShotCoroutine(string message)
    {
        // ReadPixels must run after the frame has finished rendering, hence the wait.
        yield return new WaitForEndOfFrame();
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);

        // -- Alternatively you could just render into a texture of any dimension here 
        //    and specify it as the target of CameraComponent.targetTexture
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        ShareImage(texture, message);
        // ShareImage has already written the PNG to disk synchronously, so the texture can be
        // destroyed.
        Destroy(texture);
    }

    public void ShareImage(Texture2D texture, string message)
    {
        // Save the texture to disk
        byte[] bytes = texture.EncodeToPNG();

        // The file name is fixed, so each share overwrites the previous screenshot.
        string imagePath = System.IO.Path.Combine(Application.persistentDataPath, "ScreenShot.png");
        System.IO.File.WriteAllBytes(imagePath, bytes);

        // Init new native sharing plugin object
        NativeShare nativeShare = new NativeShare();

        // Set share text
        nativeShare.SetText(message);

        // Add picture to the share object
        nativeShare.AddFile(imagePath);

        // Perform share action
        nativeShare.Share();
    }
}
