/*
 * Keeps static recent lines and, while playing, draws them through one lazily created persistent
 * object; otherwise it logs to the console.
 */
using System.Collections.Generic;
using UnityEngine;

public class SNLog : MonoBehaviour
{
    static List<string> mLines = new List<string>();
    static SNLog mInstance = null;

    public static void Log (string text){
    }

    // Call this function to log information on-screen instead of in the console
    public static void DebugLog (string text)
    {
        if (Application.isPlaying)
        {
            // Trimming runs before the add, so up to 21 lines are kept.
            if (mLines.Count > 20)
                mLines.RemoveAt(0);

            mLines.Add(text);

            if (mInstance == null)
            {
                GameObject go = new GameObject("Debug_Log_text");
                mInstance = go.AddComponent<SNLog>();
                DontDestroyOnLoad(go);
            }
        }

        else Debug.Log(text);
    }

    void OnGUI ()
    {
        for (int i = 0, imax = mLines.Count; i < imax; ++i)
            GUILayout.Label(mLines[i]);
    }
}
