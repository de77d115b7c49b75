/*
 * Plays the menu clip for MusicType.Menu and the battle clip otherwise, switching the clip on one
 * shared AudioSource and starting it.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
	[SerializeField]
	private AudioSource _source;

	[SerializeField]
	private AudioClip _menuMusic;

	[SerializeField]
	private AudioClip _battleMusic;

	public void Play(MusicType type)
	{
		_source.clip = type == MusicType.Menu ? _menuMusic : _battleMusic;
		_source.Play();
	}
}
