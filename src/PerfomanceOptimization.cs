/*
 * Serializable data holders whose private serialized fields are filled from Unity-serialized data
 * and read back through get-only properties. MemoryPack bundles three MemorySettings under M128,
 * M256 and M512, and PerformancePack bundles three PerformanceSettings under Weak, Medium and
 * Good.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Texture quality plus caps on voices, sounds, ambient tracks and music tracks; each cap stays 1
/// unless serialized data sets it.
/// </summary>
[Serializable]
public class MemorySettings
{
    [SerializeField]
    private  TexturesQuality _texturesQuality;

    [SerializeField]
    private int _maxVoices = 1;

    [SerializeField]
    private int _maxSounds = 1;

    [SerializeField]
    private int _maxAmbientTracks = 1;

    [SerializeField]
    private int _maxMusicTracks = 1;

    public int Voices
    {
        get
        {
            return _maxVoices;
        }
    }

    public int Sounds
    {
        get
        {
            return _maxSounds;
        }
    }

    public int Ambient
    {
        get
        {
            return _maxAmbientTracks;
        }
    }

    public int Music
    {
        get
        {
            return _maxMusicTracks;
        }
    }

    public TexturesQuality Textures
    {
        get { return _texturesQuality; }
    }
}

/// <summary>
/// Quality level and particle quality for one of the PerformancePack tiers.
/// </summary>
[Serializable]
public class PerformanceSettings
{
    [SerializeField]
    private int _qualityLevel;

    [SerializeField]
    private ParticlesQuality _particlesQuality;

    public int QualityLevel
    {
        get { return _qualityLevel; }
    }

    public ParticlesQuality Particles
    {
        get { return _particlesQuality; }
    }
}

/// <summary>
/// Only holds three MemorySettings; choosing among them is left to the caller.
/// </summary>
[Serializable]
public class MemoryPack
{
    [SerializeField]
    private MemorySettings _m128;

    [SerializeField]
    private MemorySettings _m256;

    [SerializeField]
    private MemorySettings _m512;

    public MemorySettings M128
    {
        get { return _m128; }
    }

    public MemorySettings M256
    {
        get { return _m256; }
    }

    public MemorySettings M512
    {
        get { return _m512; }
    }
}

/// <summary>
/// Same pattern as MemoryPack, with three PerformanceSettings slots read through Weak, Medium and
/// Good.
/// </summary>
[Serializable]
public class PerformancePack
{
    [SerializeField]
    private PerformanceSettings _weak;

    [SerializeField]
    private PerformanceSettings _medium;

    [SerializeField]
    private PerformanceSettings _good;

    public PerformanceSettings Weak
    {
        get { return _weak; }
    }

    public PerformanceSettings Medium
    {
        get { return _medium; }
    }

    public PerformanceSettings Good
    {
        get { return _good; }
    }
}
