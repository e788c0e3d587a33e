/*
 * Moves this object in a straight line toward the scene's Player at speed units per second, and
 * skips movement while the level manager's freezeObjects flag is set.
 */
namespace Anger {
    using UnityEngine;

    public class FollowPlayer : MonoBehaviour {
        private Player player;
        public float speed = 2f;

        private void Start() {
            player = FindObjectOfType<Player>();
        }

        private void Update() {
            if (LevelManager.Instance().freezeObjects) { return; }
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, Time.deltaTime * speed);
        }
    }
}
