using UnityEngine;
using drataVio.models.types;

namespace scene.audio
{
    /// <summary>
    /// A sound effect; it plays only while the sound setting is on.
    /// </summary>
    public class Sound
    {
        public static readonly Sound BUTTON = new Sound("sounds/button");
        public static readonly Sound TRANSFER_WARES = new Sound("sounds/transferWares");

        private readonly string _clip;

        private Sound(string clip)
        {
            _clip = clip;
        }

        public void Play()
        {
            if (Settings.SOUND.IsEnabled())
                SoundController.Play(Resources.Load<AudioClip>(_clip));
        }
    }
}
