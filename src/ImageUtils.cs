/*
 * Captures the screen to an image file and returns the path the image goes to. Any file already at
 * that path is deleted first. On Android and iOS only the file name is passed to Unity, and the
 * returned path is that name under the persistent data path.
 */
using UnityEngine;

public class ImageUtils
{
    /// <summary>
    /// captureResolution multiplies the screen size; 1 keeps the screen's own size.
    /// </summary>
    public static string captureScreenshot(string captureFilePath, int captureResolution = 1)
    {
        string modifiedCaptureFilePath = string.Empty;

        // [ANDROID - IOS]
        if (SystemUtil.isOnAndroidDevice() || SystemUtil.isOnIOSDevice())
        {
            modifiedCaptureFilePath = SystemUtil.fileName(captureFilePath);
            if (SystemUtil.fileExists(SystemUtil.combinePath(SystemUtil.persistentDataPath(), modifiedCaptureFilePath)))
            {
                SystemUtil.deleteFile(SystemUtil.combinePath(SystemUtil.persistentDataPath(), modifiedCaptureFilePath));
            }
            // Unity writes the capture at the end of the frame, so the file may not exist yet when
            // this method returns.
            Application.CaptureScreenshot(modifiedCaptureFilePath, captureResolution);

            modifiedCaptureFilePath = SystemUtil.combinePath(SystemUtil.persistentDataPath(), modifiedCaptureFilePath);

            Debugger.Log(">> ImageUtils >> captureScreenshot : modifiedCaptureFilePath=" + modifiedCaptureFilePath);

            return modifiedCaptureFilePath;
        }

        // [DEFAULT]
        modifiedCaptureFilePath = captureFilePath;
        if (SystemUtil.fileExists(modifiedCaptureFilePath))
        {
            SystemUtil.deleteFile(modifiedCaptureFilePath);
        }
        Application.CaptureScreenshot(modifiedCaptureFilePath, captureResolution);

        Debugger.Log(">> ImageUtils >> captureScreenshot : modifiedCaptureFilePath=" + modifiedCaptureFilePath);
        return modifiedCaptureFilePath;
    }
}
