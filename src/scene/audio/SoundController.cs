/*
 * Keeps the most recently awakened instance in a static field, so Move and Play work from
 * anywhere. Both do nothing while no instance exists or after it is destroyed, because Unity's
 * object truth test treats a destroyed object as false.
 */
using UnityEngine;

namespace scene.audio
{
    /// <summary>
    /// The scene's audio listener and effect source; follows the camera.
    /// </summary>
    public class SoundController : MonoBehaviour
    {
        private static SoundController _instance;

        public AudioSource source;

        private void Awake()
        {
            _instance = this;
        }

        public static void Move(Vector3 position)
        {
            if (_instance)
                _instance.transform.position = position;
        }

        public static void Play(AudioClip clip)
        {
            if (_instance)
                _instance.source.PlayOneShot(clip);
        }
    }
}
