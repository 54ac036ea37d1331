/*
 * Captures rendered frames from a camera's OnPostRender, driven by static flags set elsewhere. The
 * editor batch mode steps through every cube, showing one per frame and saving screenshots for
 * indices listed in desireArray. Otherwise one request per frame is served in priority order: a
 * full-screen PNG file, a cropped texture for a custom character, or a plain completion callback.
 * The single-shot flags are cleared once handled, so each of those requests runs for one frame.
 */
using UnityEngine;
using System.IO;

public class ScreenShot : MonoBehaviour {
	public static bool isRead = false;
	public static int screenshotNumber = 1;
	public static bool isCustomRead = false;
    public static bool isReadUnityEditor = false;
    public static bool isCustomCharacterRead = false;
	public static byte[] imageBytes;
    public static int charNumber = 0;

    public static Texture2D customTexture2d;
    public static Texture2D customCharacterTexture2d;
    public delegate void _CustomReadcomplete();
    public static _CustomReadcomplete customreadComplete;
    public delegate void _CustomCharacterReadcomplete();
    public static _CustomReadcomplete customcharacterreadComplete;

    public static int[] desireArray = new int[] { 0, 1, 2, 4, 10,11 };

    public static Vector2 GetMainGameViewSize()
    {
        
            // Reads the editor Game view size through reflection on a non-public static method of
            // UnityEditor.GameView.
            System.Type gameViewType = System.Type.GetType("UnityEditor.GameView,UnityEditor");
            System.Reflection.MethodInfo GetSizeOfMainGameView = gameViewType.GetMethod("GetSizeOfMainGameView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            return (Vector2)GetSizeOfMainGameView.Invoke(null, null);
    }
    void OnPostRender()
    {
       
       // This mode returns early, so the other requests wait until it finishes.
       if(isReadUnityEditor)
        {
            for(int cubeIndex =0;cubeIndex<NGUI_Manager._instance._3d.Cubes.Length;cubeIndex++)
            {
                NGUI_Manager._instance._3d.Cubes[cubeIndex].SetActive(false);
            }
            NGUI_Manager._instance._3d.Cubes[charNumber].SetActive(true);
            
            
                screenshotNumber++;
            bool isDataFull = false;
            for (int j = 0;j < desireArray.Length;j++)
            {
                // isDataFull is set when charNumber - 1 is listed in desireArray; e.g. charNumber
                // 5 matches the entry 4.
                if(desireArray[j] == charNumber-1)
                {
                    isDataFull = true;
                }
            }
            
            if (isDataFull)
            {
                int pitch = 1;
                Texture2D screenShot = new Texture2D(Screen.width / pitch, Screen.height / pitch, TextureFormat.RGB24, false);
                // Example name: height 1136 and screenshotNumber 7 give "1136Screenshot7.png".
                Application.CaptureScreenshot(Path.Combine(Application.persistentDataPath, Screen.height.ToString() + "Screenshot" + screenshotNumber.ToString() + ".png")); 
                string filePath = Path.Combine(Application.persistentDataPath, Screen.height.ToString() + "Screenshot" + screenshotNumber.ToString() + ".png");
                Debug.Log(filePath);
                Destroy(screenShot);
            }
            charNumber++;
            // After the last cube the mode ends and Time.timeScale goes back to 1.
            if (charNumber >= NGUI_Manager._instance._3d.Cubes.Length)
            {
                isReadUnityEditor = false;
                Time.timeScale = 1;
            }
            return;
        }
        if(isRead)
        {
        
            screenshotNumber++;
            int pitch = 1;
            Texture2D screenShot = new Texture2D(Screen.width / pitch, Screen.height / pitch, TextureFormat.RGB24, false);


            // Because this runs after rendering, ReadPixels copies the finished frame from the
            // screen into the texture.
            screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            screenShot.Apply();

            imageBytes = screenShot.EncodeToPNG();
            string filePath =Path.Combine(Application.persistentDataPath, Screen.height.ToString() + "Screenshot" + screenshotNumber.ToString() + ".png");
            Debug.Log(filePath);
            // The PNG bytes stay in imageBytes after the file is written.
            File.WriteAllBytes(filePath, imageBytes);
            Destroy(screenShot);
            isRead = false;
        }
        else if(isCustomCharacterRead)
        {
            int pitch = 1;
            int width = (int)(Screen.width* 1.00);
            // The crop spans the full width and 67 percent of the height, raised by a third of its
            // own height from the bottom; e.g. a 1136-pixel screen gives height 761 and posY
            // (int)(1136 - 761 - 251.13) = 123.
            int height = (int)(Screen.height * 0.67);
            int posX = Screen.width /2- width/2;
            int posY = (int)(Screen.height - height - (height * 0.33f));

            customCharacterTexture2d = new Texture2D(width, height, TextureFormat.RGB24, false);
            


            customCharacterTexture2d.ReadPixels(new Rect(posX, posY, width, height), 0, 0);
            customCharacterTexture2d.Apply();
            // The flag is cleared before the callback, so the callback may raise it again for a
            // later frame.
            isCustomCharacterRead = false;
            if (customcharacterreadComplete != null)
            {
                customcharacterreadComplete();
            }
        }
        else if(isCustomRead)
        {
           
            isCustomRead = false;
            if (customreadComplete != null)
            {
                customreadComplete();
            }
            
        }
    }
}
