/*
 * On the player's death, casts a ray from a randomly jittered point near the player and erodes
 * every hit mesh that uses the "InBetween/LevelBackground" shader. For the hit triangle, it lowers
 * each vertex's colour alpha, spawns crumble particles at vertices still above 0.2 alpha, and
 * plays a hole sound.
 */
using UnityEngine;

public class PlayerDestroyBackground : MonoBehaviour {

    private Ray ray;
    private RaycastHit hitInfo;

    private GameObject particleEffectPrefab;

    void Awake()
    {
        particleEffectPrefab = Resources.Load("effects/WallCrumble") as GameObject;
    }

    void OnPlayerDeath()
    {
        // The ray starts one unit back along z, offset by up to one unit in x and y, and runs 100
        // units along +z, so it can pass through several background layers.
        ray = new Ray(transform.position - Vector3.forward + Vector3.up * Random.Range(-1f, 1f) + Vector3.right * Random.Range(-1f, 1f), Vector3.forward);
        RaycastHit[] hits = Physics.RaycastAll(ray, 100.0f);
        foreach (RaycastHit hit in hits)
        {
            if (!hit.collider)
            {
                continue;
            }
            if (!hit.collider.GetComponent<Renderer>())
            {
                continue;
            }
            if (hit.collider.GetComponent<Renderer>().material.shader.name == "InBetween/LevelBackground" )
            {
                AudioManager.Instance().Play2D("backgroundHole", 0.1f, 1f);

                MeshFilter mf = hit.collider.gameObject.GetComponent<MeshFilter>();
                MeshCollider mc = hit.collider.GetComponent<MeshCollider>();
                // Both components are needed: the MeshCollider supplies triangleIndex, which
                // indexes into the filter's mesh.
                if (mf != null && mc != null)
                {
                    Mesh m = mf.mesh;

                    // triangleIndex counts whole triangles: triangle 4 starts at entry 12 of the
                    // triangles array, and entries 12, 13 and 14 hold its vertex indices.
                    int i = hit.triangleIndex * 3;
                    Color[] colors = m.colors;

                    // A mesh without vertex colours is given opaque white ones, so its first hit
                    // starts from full alpha.
                    if (colors.Length == 0)
                    {
                        Debug.Log("No colors. Creating...");
                        colors = new Color[m.vertexCount];
                        for (int idx = 0; idx < colors.Length; ++idx)
                        {
                            colors[idx] = new Color(1f, 1f, 1f, 1f);
                        }
                    }

                    if (colors[m.triangles[i]].a > 0.2f)
                    {
                        Vector3 worldPoint = hit.collider.transform.TransformPoint(m.vertices[m.triangles[i]]);
                        worldPoint += Vector3.back;
                        Instantiate(particleEffectPrefab, worldPoint, Quaternion.identity);
                    }
                    if (colors[m.triangles[i + 1]].a > 0.2f)
                    {
                        Vector3 worldPoint = hit.collider.transform.TransformPoint(m.vertices[m.triangles[i + 1]]);
                        worldPoint += Vector3.back;
                        Instantiate(particleEffectPrefab, worldPoint, Quaternion.identity);
                    }
                    if (colors[m.triangles[i + 2]].a > 0.2f)
                    {
                        Vector3 worldPoint = hit.collider.transform.TransformPoint(m.vertices[m.triangles[i + 2]]);
                        worldPoint += Vector3.back;
                        Instantiate(particleEffectPrefab, worldPoint, Quaternion.identity);
                    }

                    // Each vertex keeps 20 to 40 percent of its alpha: an alpha of 1 falls to
                    // 0.2–0.4 after one hit and to 0.04–0.16 after two.
                    colors[m.triangles[i]] = new Color(1f, 1f, 1f, Mathf.Lerp(colors[m.triangles[i]].a, 0f, Random.Range(strength.x, strength.y)));
                    colors[m.triangles[i + 1]] = new Color(1f, 1f, 1f, Mathf.Lerp(colors[m.triangles[i + 1]].a, 0f, Random.Range(strength.x, strength.y)));
                    colors[m.triangles[i + 2]] = new Color(1f, 1f, 1f, Mathf.Lerp(colors[m.triangles[i + 2]].a, 0f, Random.Range(strength.x, strength.y)));
                    // Mesh.colors returns a copy, so the edited array must be assigned back.
                    m.colors = colors;
                }
            }
        }
        return;
    }

    Vector2 strength = new Vector2(0.6f, 0.8f);
}
