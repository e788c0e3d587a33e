using UnityEngine;
using UnityEngine.Assertions;
using System.IO;

/// <summary>
/// A wall advancing along wallDirection. It kills the player once they are deathDistance behind it.
/// </summary>
public class BlackWall : MonoBehaviour, IResettable
{
    public Player player;

    public Vector2 wallDirection = Vector2.right;
    public float holeSize = 2.75f; // Diameter, in meters, of hole that the player's aura punches through the wall.
    public float holeHardness = 0.2f; // A hardness closer to 0 causes a sharper transition at the edge of the hole.
    public float deathDistance = 3f; // The Black Wall is deleted and we kill the player if they travel this far away.
    public bool doesRetreat = true; // Some walls advance toward the player. Others retreat away from the player.
    public float maxRetreatDistance = 10f;

    public float advanceSpeed = 3.5f;
    public float retreatSpeed = 1.5f;
    public float accelerationTime = 0.5f;

    public float maxAudibleDistance = 10f;
    [Range(0, 1)] public float maxVolume;


    float velocity;
    float velocityChange;
    bool deathFade;
    Renderer myRenderer;
    AudioSource myAudioSource;

    //Cache static stuff, since its gonna be the same for all blackwalls so there is no point in calling heavy functions on all of them.
    static Texture2D noiseTex = null;

    // Use this for initialization

    void Awake()
    {
        myRenderer = GetComponent<Renderer>();
        myAudioSource = GetComponent<AudioSource>();

        //mobiles also need this too now, but is way cheaper
        if (Startup.gfxQuality == Startup.GFXQuality.Mobile)
        {
            Mesh mesh = GetComponent<MeshFilter>().mesh;
            // 76x76 gives 5776 colors, so the mesh must have exactly that many vertices.
            mesh.colors = new Color[mesh.vertices.Length];

            mesh.colors = GetNoiseForVertexColor(76, 76);

            myRenderer.material.DisableKeyword("PERVERTEX_OFF");
            myRenderer.material.EnableKeyword("PERVERTEX_ON");
        }
    }

    void Start()
    {
        if (player == null)
            player = FindObjectOfType<MainPlayer>();
        Utilities.Assert(player != null);

        velocity = 0f;
        velocityChange = 0f;
        gameObject.layer = LayerMask.NameToLayer("Lighting2D");

        myRenderer.sortingLayerName = "Level"; // Render in Level layer
        myRenderer.sortingOrder = 12; // Makes sure it's on top of water
    }

    // Update is called once per frame
    void Update()
    {
        // After a kill, the hole shrinks at 1 m per second and the wall keeps advancing, even
        // while frozen, since this runs before the freeze check.
        if (deathFade)
        {
            holeSize = Mathf.MoveTowards(holeSize, 0, Time.deltaTime * 1f);
            velocity = Mathf.SmoothDamp(velocity, advanceSpeed, ref velocityChange, accelerationTime);
            transform.Translate(Time.deltaTime * velocity * wallDirection, Space.World);
        }

        var mat = myRenderer.material;

        // The shader vector packs hole diameter, hardness, and player x and y.
        var holeParameters = new Vector4(holeSize, holeHardness, player.transform.position.x, player.transform.position.y);

        mat.SetVector("_HoleParameters", holeParameters);

        // Don't check for death while the level manager freezes objects
        if (LevelManager.Instance().freezeObjects)
            return;

        var distVec = (Vector2) (player.transform.position - transform.position);
        // This is how far the player is ahead of the wall along wallDirection. Negative means the
        // wall has passed them.
        var dotProduct = Vector2.Dot(distVec, wallDirection);
        // With maxAudibleDistance 10, a player 4 ahead gives 0.6. At 10 or more it gives 0, and
        // behind the wall it gives 1.
        var relativeDistance = Mathf.Clamp((maxAudibleDistance - dotProduct) / maxAudibleDistance, 0f, 1f);
        myAudioSource.volume = AudioManager.Instance().AdjustSoundVolume(relativeDistance * maxVolume);

        // Retreating walls back off while the player faces them, and only while the player is
        // within maxRetreatDistance.
        if (Vector2.Dot(player.GetFacing(), wallDirection) < -0.5f && doesRetreat)
        {
            if (dotProduct < maxRetreatDistance)
            {
                // Forward speed is dropped so the retreat eases from rest. This applies only when
                // wallDirection.x is not zero.
                if (wallDirection.x < 0f && velocity > 0f)
                    velocity = 0;
                if (wallDirection.x > 0f && velocity > 0f)
                    velocity = 0;
                velocity = Mathf.SmoothDamp(velocity, -retreatSpeed, ref velocityChange, accelerationTime);

                transform.Translate(Time.deltaTime * velocity * wallDirection, Space.World);
            }
        }
        else
        {
            // Backward speed is dropped so the advance eases from rest.
            if (wallDirection.x < 0f && velocity < 0f)
                velocity = 0;
            if (wallDirection.x > 0f && velocity < 0f)
                velocity = 0;
            velocity = Mathf.SmoothDamp(velocity, advanceSpeed, ref velocityChange, accelerationTime);
            transform.Translate(Time.deltaTime * velocity * wallDirection, Space.World);
        }

        // With deathDistance 3, a dot of -3.1 kills the player.
        if (dotProduct < -deathDistance)
        {
            player.Kill(Player.CauseOfDeath.BlackWall);
            deathFade = true;
        }
    }

    //Static stuff for noise color caching
    public static Color[] GetNoiseForVertexColor(int width, int height)
    {
        // The texture is shared by all walls and loaded once. If loading fails, this returns null
        // and retries on the next call.
        if (noiseTex == null)
        {
            noiseTex = Resources.Load("T_fx_blackWallNoiseAtlas") as Texture2D;
            if (noiseTex == null)
            {
                Debug.LogWarning("NO mobileNoiseTex found!");
                return null;
            }
        }

        // Reads the bottom-left width x height block. The texture must be readable.
        return noiseTex.GetPixels(0, 0, width, height);
    }

    public void SaveObjectState(BinaryWriter writer)
    {
        // Write order must match RestoreObjectState.
        writer.WriteTransform(transform);

        writer.Write(holeSize);
        writer.Write(holeHardness);
        writer.Write(velocity);
        writer.Write(velocityChange);
    }

    public void RestoreObjectState(BinaryReader reader)
    {
        reader.ReadTransform(transform);

        holeSize = reader.ReadSingle();
        holeHardness = reader.ReadSingle();
        velocity = reader.ReadSingle();
        velocityChange = reader.ReadSingle();

        deathFade = false; // Will be the case before we write the object's state.
    }
}
