/*
 * Marks a safe zone for the depression mechanic: while the light is enabled it is registered with
 * PlayerDepression, which tests the player's distance against GetRadius. Start swaps the sprite's
 * material for a noise shader and keeps the sprite's main texture. The animation time is stored on
 * disable and restored on enable, so toggling the object does not restart the animation.
 */
using UnityEngine;

public class DepressionLight : MonoBehaviour, IResettable {

    Light2D light2D;

    Animation lightAnimation;
    float storedAnimationTime = -1.0f;

    /// <summary>
    /// Static, so the noise texture is loaded from Resources once and shared by every light.
    /// </summary>
    static Texture2D _noiseTex = null;
    Texture2D noiseTex {
        get {
            if (_noiseTex == null) {
                _noiseTex = Resources.Load("T_fx_blackWallNoiseAtlas") as Texture2D;
            }
            return _noiseTex;
        }
    }

    void Awake () {
        lightAnimation = GetComponent<Animation>();
	}

    void Start() {
        Texture spriteTex = GetComponent<Renderer>().material.GetTexture("_MainTex");
        GetComponent<Renderer>().material = new Material(Shader.Find("Hidden/Light Depression"));
        GetComponent<Renderer>().material.SetTexture("_MainTex", spriteTex);

        GetComponent<Renderer>().material.SetTexture("_NoiseTex", noiseTex);
        GetComponent<Renderer>().material.SetFloat("_NoiseSpeed", 2.0f);
        GetComponent<Renderer>().material.SetFloat("_NoiseTiling", 4.0f);
    }

    void OnEnable () {
        if (storedAnimationTime >= 0.0f) {
            lightAnimation[lightAnimation.clip.name].time = storedAnimationTime;
        }
        PlayerDepression pD = FindObjectOfType<PlayerDepression>();
        if( pD != null ) {
            pD.AddLight(this);
        }
        // GetRadius reads light2D, so it relies on OnEnable having run at least once.
        light2D = GetComponent<Light2D>();
    }

    void OnDisable () {
        if (lightAnimation != null ) {
            storedAnimationTime = lightAnimation[lightAnimation.clip.name].time;
        }
        // While MenuActivator.bActive is set, the light stays registered, even though its
        // animation time has already been stored.
        if (MenuActivator.bActive)
            return;

        PlayerDepression pD = FindObjectOfType<PlayerDepression>();
        if( pD != null ) {
            pD.RemoveLight(this);
        }
    }

    public float GetRadius() {
        // The safe radius is half the light's range: a range of 10 gives a radius of 5.
        return light2D.lightRange * 0.5f;
    }

    public void SaveObjectState(System.IO.BinaryWriter writer) {
    }
    /// <summary>
    /// Restarts the animation from the beginning and clears the stored time, so the next OnEnable
    /// will not seek back to the old time.
    /// </summary>
    public void RestoreObjectState(System.IO.BinaryReader reader) {
        if (lightAnimation != null) {

            lightAnimation.Stop();
            lightAnimation.Rewind();
            lightAnimation.Play();

            storedAnimationTime = -1.0f;
        }
    }

}
