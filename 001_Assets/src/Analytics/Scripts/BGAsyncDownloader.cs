using UnityEngine;
using System.Collections;

// Fetches text files (version.xml and the data files) without stopping the game; every download ends
// in OnDownloadComplete with the text, or with null when it failed.
public class BGAsyncDownloader : MonoBehaviour
{
    public static BGAsyncDownloader Instance { get; private set; }

    public delegate void DownloadComplete(object result, string resultId);
    public event DownloadComplete OnDownloadComplete;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }

        DontDestroyOnLoad(gameObject);
    }

    public void DownloadTextAsync(string url, string resultId)
    {
        StartCoroutine(Download(url, resultId));
    }

    IEnumerator Download(string url, string resultId)
    {
        WWW www = new WWW(url);
        yield return www;

        string result = string.IsNullOrEmpty(www.error) ? www.text : null;
        if (result == null)
        {
            Debug.Log("Download failed: " + url + " " + www.error);
        }
        if (OnDownloadComplete != null)
        {
            OnDownloadComplete(result, resultId);
        }
    }
}
