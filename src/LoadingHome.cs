/*
 * Loads the "Osnova" scene asynchronously while drawing a progress bar whose layout depends on the
 * screen width. The load coroutine stores the AsyncOperation on its first step, and OnGUI stays
 * empty until then. After that, every OnGUI call sorts the width saved in Start into one of five
 * cases, draws a fill clipped to the current progress, then draws the empty bar texture.
 */
using UnityEngine;
using System.Collections;

public class LoadingHome : MonoBehaviour
{
   
    public Texture2D emptyProgressBar;
    public Texture2D fullProgressBar;

    private AsyncOperation async = null; // When assigned, loading will be in progress.
    /// <summary>
    /// Read once in Start; the layout is not re-chosen if the window later changes size.
    /// </summary>
    private float sirina = 0;
    
    // Use this for initialization
    void Start()
    {

        sirina = Screen.width;
        StartCoroutine(LoadALevel("Osnova"));
    }

    IEnumerator LoadALevel(string scena)
    {
        async = Application.LoadLevelAsync(scena);
        yield return async;
    }

    void OnGUI()
    {
        if (async != null)
        {

            int br = 0;

            // Each check can override the previous one, so the order matters: 1000 wide gives 1,
            // 1920 gives 3, 1600 or 2560 give 2, and 400 gives 4.
            if (sirina >= 800) br = 1;
            if (sirina >= 1280) br = 2;
            if (sirina == 1920) br = 3;
            if (sirina < 490) br = 4;

            switch (br)
            {
                case 0:
                case 1:

                    Debug.Log("0,1");

                    // Clipping the group to 250 × progress shows a growing slice of the fixed
                    // 250-pixel fill; at progress 0.8 that slice is 200 pixels.
                    GUI.BeginGroup(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 147, 250 * async.progress, 20));
                    GUI.DrawTexture(new Rect(0, 0, 250, 20), fullProgressBar);
                    GUI.EndGroup();

                    GUI.DrawTexture(new Rect(Screen.width / 2 - 150,
                    Screen.height / 2 + 130, 300, 50), emptyProgressBar);
                    break;

                case 2:
                    Debug.Log("2");
                    GUI.BeginGroup(new Rect(Screen.width / 2 - 300, Screen.height / 2 + 200, 200 * async.progress, 80));
                    GUI.DrawTexture(new Rect(0, 0, 200, 80), fullProgressBar);
                    GUI.EndGroup();

                    GUI.DrawTexture(new Rect(Screen.width / 2 - 360,
                    Screen.height / 2 + 150, 700, 180), emptyProgressBar);
                    break;

                case 3:
                    Debug.Log("3");
                    GUI.BeginGroup(new Rect(Screen.width / 2 - 300, Screen.height / 2 + 270, 200 * async.progress, 80));
                    GUI.DrawTexture(new Rect(0, 0, 200, 80), fullProgressBar);
                    GUI.EndGroup();

                    GUI.DrawTexture(new Rect(Screen.width / 2 - 360,
                    Screen.height / 2 + 217, 800, 180), emptyProgressBar);
                    break;

                case 4:
                    Debug.Log("4");

                    GUI.BeginGroup(new Rect(Screen.width / 2 - 120, Screen.height / 2 + 107, 250 * async.progress, 20));
                    GUI.DrawTexture(new Rect(0, 0, 250, 20), fullProgressBar);
                    GUI.EndGroup();

                    GUI.DrawTexture(new Rect(Screen.width / 2 - 150,
                    Screen.height / 2 + 90, 300, 50), emptyProgressBar);
                    break;


            }


        }
    }
}
