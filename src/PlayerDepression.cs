/*
 * Kills the player with the Depression cause on any frame in which the player is not within the
 * radius of at least one registered DepressionLight; with no lights registered, this happens every
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDepression : MonoBehaviour {

    Player player;

    List<DepressionLight> lights = new List<DepressionLight>();

    void Start() {
        player = FindObjectOfType<Player>();
    }

    public void AddLight(DepressionLight light) {
        // Duplicates are ignored, so repeated OnEnable calls register a light only once.
        if (!lights.Contains(light)) {
            lights.Add(light);
        }
    }

    public void RemoveLight(DepressionLight light) {
        lights.Remove(light);
    }

    void Update() {
        bool playerSafe = false;
        foreach (DepressionLight currLight in lights) {
            if (Vector2.Distance(player.transform.position, currLight.transform.position) < currLight.GetRadius()) {
                playerSafe = true;
                break;
            }
        }

        if (!playerSafe) {
            player.Kill(Player.CauseOfDeath.Depression);
        }
    }
}
