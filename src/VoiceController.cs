using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The voice's comments for a new player, by their number.
/// </summary>
public class VoiceController : Singleton<VoiceController>
{
    [SerializeField] private List<AudioClip> noobComments = new List<AudioClip>();

    private Dictionary<string, AudioClip> noobCommentSounds;

    /// <summary>
    /// Each clip under its name, so comment 65 is the clip named "65".
    /// </summary>
    public Dictionary<string, AudioClip> NoobCommentSounds
    {
        get
        {
            if (noobCommentSounds == null)
            {
                noobCommentSounds = new Dictionary<string, AudioClip>();
                foreach (AudioClip clip in noobComments)
                    noobCommentSounds[clip.name] = clip;
            }
            return noobCommentSounds;
        }
    }
}
