/*
 * Reveals a mind image when either player character enters its trigger circle. Start creates a
 * permanent Shatterizer with zero radius. Once the image is triggered, FixedUpdate grows that
 * radius toward radius and passes the same centre and falloff to each listed background plane's
 * material. The object's AudioSource fades in according to the nearer player's distance. Each
 * entry unlocks achievements and plays a one-shot sound on the first entry only. Enter, stay and
 * exit are forwarded by name to messageReceiver, where handlers such as MindImageEvent.PlayAudio
 * pick them up.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keep track of what mind images have been visited,
/// handle VO, effects etc for reaching a mind image
/// </summary>
[RequireComponent(typeof(CircleCollider2D))]
public class MindImage : MonoBehaviour
{
    /// <summary>
    /// Method names invoked on messageReceiver through SendMessage. They must match the receiving
    /// methods exactly, and a missing receiver is ignored.
    /// </summary>
    [System.Serializable]
    public class TriggerCallback {
        public string onEnter = "OnMindEnter";
        public string onStay = "OnMindStay";
        public string onExit = "OnMindExit";
    }
    public GameObject messageReceiver;
    public TriggerCallback callbacks;

    /// <summary>
    /// mindImageID is passed to Achievements.CheckItem on every entry.
    /// </summary>
    [Tooltip("A unique ID between 0 and N-1 for each of the N mind images.")]
    public int mindImageID; //needs to be a unique ID between 0 and N-1 for each of the N mind images

    MainPlayer mainPlayer;
    MirrorPlayer mirrorPlayer;

    Shatterizer shatterizer;
    public List<GameObject> shatterObjects = new List<GameObject>();

    public List<BackgroundPlane> backgroundPlanes = new List<BackgroundPlane>();
    /// <summary>
    /// Set on the first entry and never cleared, so the reveal continues after that point and the
    /// one-shot sound plays only once.
    /// </summary>
    bool wasTriggered;

    public float radius = 5;
    public float strength = 1;

    public float shatterAlphaFalloffFactor = 1f;
    public float backgroundAlphaFalloffFactor = 1f;

    public Vector2 audibleDistance = new Vector2(1f, 7.5f);
    public float maxVolume = 1f;

    GameObject triggerObject;

    void Awake()
    {
        mainPlayer = FindObjectOfType<MainPlayer>();
        mirrorPlayer = FindObjectOfType<MirrorPlayer>();

        // Silences a source that is not already playing, so that once it is started on entry,
        // Update can fade it up from zero.
        if (!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().volume = 0f;
        }
        // The collider must be a trigger for the OnTrigger callbacks below to fire instead of
        // physical collisions.
        GetComponent<Collider2D>().isTrigger = true;

        if (messageReceiver == null)
        {
            messageReceiver = gameObject;
        }

        VoiceOverTrigger voTrigger = gameObject.AddComponent<VoiceOverTrigger>();
        voTrigger.localClipID = "mind";
        voTrigger.PreloadVoiceOver();
    }

    void Start()
    {
        shatterizer = Shatterizer.New(Shatterizer.ShatterMode.Permanent);
        shatterizer.strength = strength;
        // Starts at zero so nothing is revealed until FixedUpdate grows the radius after the first
        // entry.
        shatterizer.radius = 0f;
        shatterizer.origin = transform.position;
        shatterizer.alphaFalloffFactor = shatterAlphaFalloffFactor;
        shatterizer.AddObjects(shatterObjects);
        shatterizer.Run();
        shatterizer.UpdateShatterParameters();
    }

    void Update()
    {
        // Uses the nearer of the main and mirror players; the mirror player is optional.
        float distance = (mainPlayer.transform.position - transform.position).magnitude;
        if (mirrorPlayer != null)
        {
            distance = Mathf.Min(distance, (mirrorPlayer.transform.position - transform.position).magnitude);
        }

        if (GetComponent<AudioSource>().isPlaying)
        {
            // Bad hack to delay fade in
            if (!GetComponent<AudioSource>().playOnAwake) {
                GetComponent<AudioSource>().playOnAwake = true;
            }

            float maxVolume = AudioManager.Instance().Fake3DVolume(distance, audibleDistance, this.maxVolume);
            // Volume rises at most 0.5 per second toward the distance-based target but drops to it
            // immediately, so going from 0 to a target of 1 takes two seconds.
            if (GetComponent<AudioSource>().volume < maxVolume) {
                GetComponent<AudioSource>().volume = Mathf.MoveTowards(GetComponent<AudioSource>().volume, maxVolume, Time.deltaTime*0.5f);
            }
            else {
                GetComponent<AudioSource>().volume = maxVolume;
            }
        }
    }

    void FixedUpdate()
    {
        //Make parameters lerp to smooth look.
        if (!wasTriggered) {
            return;
        }

        // Each physics step covers 5% of the remaining gap, so the radius approaches its target
        // without a fixed end: growing from 0 toward 5, it is 0.25 after one step and about 2.0
        // after ten.
        shatterizer.radius = Mathf.Lerp(shatterizer.radius, radius, 0.05f);
        shatterizer.UpdateShatterParameters();

        foreach (BackgroundPlane bkg in backgroundPlanes)
        {
            // Each background material gets the shatter centre and current radius, which keeps the
            // background reveal in step with the shatter.
            bkg.GetComponent<Renderer>().material.SetVector("_MindImagePos", (Vector2)shatterizer.origin);
            bkg.GetComponent<Renderer>().material.SetFloat("_FalloffSize", shatterizer.radius);
            bkg.GetComponent<Renderer>().material.SetFloat("_FalloffFactor", backgroundAlphaFalloffFactor);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the main or mirror player counts. The enter message and achievements fire on every
        // entry, but the sounds start only on the first.
        if (other.GetComponent<MainPlayer>() || other.GetComponent<MirrorPlayer>())
        {
            messageReceiver.SendMessage(callbacks.onEnter, SendMessageOptions.DontRequireReceiver);

            if (!wasTriggered) {
                AudioManager.Instance().Play2D("mindimage", 0.3f, 1f);
                if (GetComponent<AudioSource>().clip != null && !GetComponent<AudioSource>().isPlaying) {
                    GetComponent<AudioSource>().Play();
                }
            }
            wasTriggered = true;
            Achievements.Unlock(Achievements.Steam.A08_OneMindImage);
            Achievements.CheckItem(Achievements.Steam.A09_AllMindImages, mindImageID);

            // The entering player becomes the only collider whose stay and exit are forwarded, and
            // a later entry by the other player replaces it.
            triggerObject = other.gameObject;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject == triggerObject) {
            messageReceiver.SendMessage(callbacks.onStay, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject == triggerObject) {
            messageReceiver.SendMessage(callbacks.onExit, SendMessageOptions.DontRequireReceiver);
        }
    }

}
