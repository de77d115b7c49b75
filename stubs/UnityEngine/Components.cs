// Stand-in for the Unity engine's built-in components and assets: Camera, Animation with its
// clips, Animator, AudioSource and AudioClip. Nothing is drawn or heard: they keep their state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
    }

    public sealed class AnimationEvent
    {
        public float time;
    }

    public sealed class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public sealed class Animation : Behaviour
    {
        [SerializeField] private List<AnimationClip> _clips = new List<AnimationClip>();

        public AnimationClip clip { get; private set; }

        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            _clips.Add(clip);
        }

        public AnimationClip GetClip(string name) { return _clips.FirstOrDefault(c => c.name == name); }

        public bool Play(string animation)
        {
            clip = GetClip(animation);
            return clip != null;
        }
    }

    public sealed class Animator : Behaviour
    {
        public string playing { get; private set; }

        public void Play(string stateName) { playing = stateName; }
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            Debug.Log("Playing " + clip);
        }
    }
}
