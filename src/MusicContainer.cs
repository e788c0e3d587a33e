/*
 * Persistent singleton that maps chapter names to lists of music clips. It is built on the first
 * Instance() call from the "MusicContainer" Resources prefab and kept across scene loads. Setup
 * copies the serialized containers into a dictionary, GetMusicForChapter hands out clips in
 * rotation, and IsChapterMusic tests whether a clip belongs to a chapter.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicContainer : MonoBehaviour {
    private static MusicContainer _instance;

    public List<Container> containers = new List<Container>();
    private Dictionary<string, List<AudioClip>> musicClips = new Dictionary<string, List<AudioClip>>();

    int lastMusicID = 0;

    public static MusicContainer Instance()
    {
        if (_instance == null)
        {
            GameObject instanceAsGO = Instantiate(Resources.Load("MusicContainer")) as GameObject;
            DontDestroyOnLoad(instanceAsGO);
            _instance = instanceAsGO.GetComponent<MusicContainer>();
            _instance.Setup();
        }

        return _instance;
    }

    private void Setup()
    {
        foreach (Container cont in containers)
        {
            // Dictionary.Add throws on a duplicate key, so every container name must be unique.
            musicClips.Add(cont.name, cont.music);
        }
    }

    public AudioClip GetMusicForChapter(string inChapterName)
    {
        List<AudioClip> outList;
        musicClips.TryGetValue(inChapterName, out outList);
        if (outList != null)
        {
            if (outList.Count == 0)
            {
                Debug.LogError(inChapterName + " has no audioclips defined in MusicContainer!");
                return null;
            }

            // One counter is shared by all chapters and wraps to 0 when it passes the end of the
            // requested list: with three clips, calls return clips 0, 1, 2, then 0 again.
            if (lastMusicID >= outList.Count)
            {
                lastMusicID = 0;
            }
            AudioClip returnClip = outList[lastMusicID];
            lastMusicID++;

            return returnClip;
        }

        Debug.LogError(inChapterName + " not found in MusicContainer!");

        return null;
    }

    public bool IsChapterMusic(string inChapterName, AudioClip inClip)
    {
        // The indexer throws KeyNotFoundException for an unknown chapter, whereas
        // GetMusicForChapter logs an error and returns null.
        foreach (AudioClip clip in musicClips[inChapterName])
        {
            if (clip == inClip)
            {
                return true;
            }
        }

        return false;
    }

    [System.Serializable]
    public class Container
    {
        public string name = "chaptername";
        public List<AudioClip> music = new List<AudioClip>();
    }
}
