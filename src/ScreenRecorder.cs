/*
 * Renders the camera on this object into an off-screen texture and writes the pixels to a file
 * under the project's data folder. getScreenshotBytes creates the render target once and reuses
 * it; writeToFile creates or overwrites the file. saveItemPrefab hides hideGameObject, turns on
 * and loads the item's visuals, waits a frame, saves to Resources/ItemIcons/<type>/<name>, then
 * shows the hidden object again. saveHandHeldScreenshot captures straight away into the HandHeld
 * icon folder.
 */
using UnityEngine;


using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ScreenRecorder : MonoBehaviour
{
    public enum Format
    {
        RAW,JPG, PNG, PPM
    };

    

    public GameObject hideGameObject;

    /// <summary>
    /// The size takes effect only on the first capture, because the render target is built only
    /// while it is null.
    /// </summary>
    public int captureWidth = 1920;
    public int captureHeight = 1080;

    // optimize for many screenshots will not destroy any objects so future screenshots will be fast
    public bool optimizeForManyScreenshots = true;
    /// <summary>
    /// Also picks the file extension, lowercased, so PNG gives ".png".
    /// </summary>
    public Format format = Format.PPM;
    public string folder;

    //Private
    private Rect rect;

    private RenderTexture renderTexture;
    private Texture2D screenShot;
    private bool captureScreenshot = false;
    private bool captureVideo = false;

    // return filename without numbering counter
    string uniqueFilename(int width, int height)
    {        
        {
            // When folder is empty it is set to the data path and created, and it keeps that value
            // for later calls.
            if (folder == null || folder.Length == 0)
            {
                folder = Application.dataPath;
                if (Application.isEditor)
                {
                    folder = Path.GetFullPath(folder);
                }
                H.print(folder);
                Directory.CreateDirectory(folder);

                string mask = string.Format("screen_{0}x{1}*.{2}", width, height, format.ToString().ToLower());
            }

            string path = string.Format("{0}/{1}.{2}", folder, name,

                format.ToString().ToLower());
            path = Path.GetFullPath(path);
            H.print("filename: " + path);
            return path;
        }
    }

    /// <summary>
    /// For type ChestArmor and an object named "itemA" with PNG format, this gives
    /// &lt;dataPath&gt;/Resources/ItemIcons/ChestArmor/itemA.png. The folder must already exist for
    /// writeToFile to succeed.
    /// </summary>
    public string getPath(ItemPrefab itemPrefab) {
        string path = string.Format("/Resources/ItemIcons/{0}/{1}.{2}", itemPrefab.type.ToString(), itemPrefab.gameObject.name,

                format.ToString().ToLower());
        path = Path.GetFullPath(Application.dataPath + path);
        return path;
    }

    public string getHandHeldPath(string hhname)
    {
        string path = string.Format("/Resources/ItemIcons/HandHeld/{0}.{1}", hhname,

                format.ToString().ToLower());
        path = Path.GetFullPath(Application.dataPath + path);
        return path;
    }

    // capture asap
    public void CaptureScreenshot()
    {
        captureScreenshot = true;
    }
    
    public IEnumerator saveHandHeldScreenshot(string hhName) {
        // No frame is awaited here; the caller has already yielded after placing the camera.
        byte[] fileData = getScreenshotBytes();
        string fileName = getHandHeldPath(hhName);
        writeToFile(fileName, fileData);
        yield return null;
    }
    
    public IEnumerator saveItemPrefab(ItemPrefab itemPrefab) {
        // Hidden so that it does not appear in the rendered icon.
        if (hideGameObject != null) {
            hideGameObject.SetActive(false);
        }

        itemPrefab.enableTexturesAndSprites();
        itemPrefab.loadTexturesAndSprites();

        // Waits one frame so the loaded textures and sprites are in place before the render.
        yield return null;
        byte[] fileData = getScreenshotBytes();
        string fileName = getPath(itemPrefab);
        writeToFile(fileName, fileData);

        if (hideGameObject != null) {
            hideGameObject.SetActive(true);
        }

        yield return null;
    }
    public byte[] getScreenshotBytes()
    {
        // Created once with a 24-bit depth buffer; every later capture reuses these objects.
        if (renderTexture == null)
        {
            rect = new Rect(0, 0, captureWidth, captureHeight);
            renderTexture = new RenderTexture(captureWidth, captureHeight, 24);
            screenShot = new Texture2D(captureWidth, captureHeight, TextureFormat.ARGB32, false);
        }

        Camera camera = GetComponent<Camera>(); // this script must be added to a Camera
        camera.targetTexture = renderTexture;
        camera.Render();

        // ReadPixels copies from the active RenderTexture, so it must be set before the read. The
        // rect covers the whole capture from the origin.
        RenderTexture.active = renderTexture;
        screenShot.ReadPixels(rect, 0, 0);

        // Both are cleared so the camera renders to the screen again and no render target is left
        // active.
        camera.targetTexture = null;
        RenderTexture.active = null;

        byte[] fileData = null;

        if (format == Format.RAW)
        {
            // Raw ARGB32 pixel bytes with no file header.
            fileData = screenShot.GetRawTextureData();
        }
        else if (format == Format.PNG)
        {
            fileData = screenShot.EncodeToPNG();
        }
        else if (format == Format.JPG)
        {
            fileData = screenShot.EncodeToJPG();
        }
        else if (format == Format.PPM)
        {
            // Binary PPM: a text header, then red, green and blue of each pixel, top row first;
            // the raw ARGB32 data starts with the bottom row.
            byte[] argb = screenShot.GetRawTextureData();
            byte[] header = System.Text.Encoding.ASCII.GetBytes(string.Format("P6\n{0} {1}\n255\n", screenShot.width, screenShot.height));
            MemoryStream ppm = new MemoryStream();
            ppm.Write(header, 0, header.Length);
            for (int y = screenShot.height - 1; y >= 0; y--)
            {
                for (int i = y * screenShot.width * 4; i < (y + 1) * screenShot.width * 4; i += 4)
                {
                    ppm.Write(argb, i + 1, 3);
                }
            }
            fileData = ppm.ToArray();
        }
        return fileData;
    }

    public void writeToFile(string filename, byte[] fileData) {
        // File.Create replaces any existing file. It throws DirectoryNotFoundException if the
        // folder is missing. The file is closed even if the write throws.
        using (FileStream file = File.Create(filename))
        {
            file.Write(fileData, 0, fileData.Length);
        }

        Debug.Log(string.Format("Wrote screenshot {0} of size {1}", filename, fileData.Length));
    }
	
	/// <summary>
	/// Captures the current camera view and writes it to the path built by uniqueFilename.
	/// </summary>
	public void takeFuckingScreenshot() {
        writeToFile(uniqueFilename(captureWidth, captureHeight), getScreenshotBytes());
    }
    // Update is called once per frame
    void Update()
    {
    }
}
