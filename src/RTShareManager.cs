using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton that captures the screen to a RawImage or a PNG file and shares the last capture.
/// </summary>
public class RTShareManager : MonoBehaviour
{
    public static RTShareManager instance = null;

    public RawImage rawImage;
    const string shareText = "Look at my weapon!";
    string capturePath;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    public void CaptureTargetScreen(bool toRawImage, bool toFile)
    {
        StartCoroutine(captureCoroutine(toRawImage, toFile, false));
    }

    public void OnShareButton()
    {
        ShareSheet.Share(capturePath, shareText);
    }

    public void CaptureTargetScreenAndShareSingle()
    {
        StartCoroutine(captureCoroutine(false, true, true));
    }

    IEnumerator captureCoroutine(bool toRawImage, bool toFile, bool share)
    {
        // The screen is complete only at the end of the frame.
        yield return new WaitForEndOfFrame();
        Texture2D capture = ScreenCapture.CaptureScreenshotAsTexture();
        if (toRawImage)
        {
            rawImage.texture = capture;
        }
        if (toFile)
        {
            capturePath = Path.Combine(Application.persistentDataPath, "capture.png");
            File.WriteAllBytes(capturePath, capture.EncodeToPNG());
            Debug.Log("capture saved : " + capturePath);
        }
        if (share)
        {
            OnShareButton();
        }
    }
}
