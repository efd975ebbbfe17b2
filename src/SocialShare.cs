using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class SocialShare : Singleton<SocialShare>
{
    [SerializeField] Text waitText;

    // Render image on RawImage field.
    [SerializeField] RawImage renderImage;

    private string shotName = string.Empty;
    private string shotPath = string.Empty;

    // Characters to show in animation.
    string[] dots = new string[] { ".", "..", "..."};

    public void CaptureScreenShot()
    {
        // Set the path for the screenshot.
        shotName = "Football Boy.png";
        shotPath = Application.persistentDataPath + "/" + shotName;

        // Capture the screenshot.
        ScreenCapture.CaptureScreenshot(shotName);
        StartCoroutine(DrawImage());
    }

    IEnumerator DrawImage()
    {
        // Starts the animation on status text - "Loading Screenshot...."
        StartCoroutine(AnimateDots());

        // Wait to save the screenshot as it may take time to save in persistent data path.
        yield return new WaitForSeconds(1.25f);

        // Convert the image to byte array to create the texture for it.
        byte[] bytes = File.ReadAllBytes(shotPath);

        Texture2D texture = new Texture2D(73, 73);
        texture.LoadImage(bytes);

        // Assign the screenshot to Raw Image to view it contraintly, destroying the one it replaces.
        Destroy(renderImage.texture);
        renderImage.texture = texture;
        
        // Stop the Animation.
        StopAllCoroutines();
        waitText.text = string.Empty;

    }

    // Dot animation to show user its working.
    IEnumerator AnimateDots()
    {
        int count = 0;
        float limit = 1.25f;
        float elapsed = 0;

        while(elapsed <= limit)
        {
            elapsed += Time.unscaledDeltaTime;
            waitText.text = "Loading Screenshot" + dots[count];
            yield return new WaitForSeconds(0.35f);
            count++;

            if (count >= dots.Length)
                count = 0;
        }
    }

    // Listener for share button.
    // Here we share the screen shot.
    public void Share()
    {
        print("Debug: Share");
#if UNITY_IOS
        ShareIOS();
#elif UNITY_ANDROID
        ShareAndroid();
#endif
        // Clear the image from raw image as it may have garbage value.
        ClearImage();
    }


    // Stop the coroutines and remove the image.
    public void ClearImage()
    {
        StopAllCoroutines();
        Destroy(renderImage.texture);
        renderImage.texture = null;
        waitText.text = string.Empty;
    }

    void ShareIOS() { // Call IOS share function.
        print("Debug: Sharing IOS");
    }

    // Android
    void ShareAndroid() {
        // calling the android.content.Intent class
        print("Debug: Sharing Android");
        AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");

        // Creating an object of the intentclass 
        AndroidJavaObject ObjectIntent = new AndroidJavaObject ("android.content.Intent");

        // Call to the setAction method of the Intent object created
        ObjectIntent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        // Import of the Uri class  
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

        //the file that will be attached to the email intent    
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse",  "file://" + shotPath);

        // Setting the uriObject to be attached to the email    
        ObjectIntent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

        // Setting the type of the content to be shared
        ObjectIntent.Call<AndroidJavaObject>("setType", "image/png");

        // Adding a subject for the sharing
        ObjectIntent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Share Message");

        // Import the unity class which will be used to call the current activity  
        AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

        // Import the unity current activity class into an object    
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // Create the intent chosser that displays a dialog for the user to decidew where the attached file has to be shared.
        AndroidJavaObject ObjectIntentChosser = intentClass.CallStatic<AndroidJavaObject>("createChooser", ObjectIntent, "YO! I Love Who Lurks!");

        // The startActivity() call is what actually puts your intent into effect.
        currentActivity.Call ("startActivity", ObjectIntentChosser);
    }
}
