/*
 * Plays the assigned click clip once on each pointer-down, through an AudioSource this component
 * adds to its own GameObject in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSound : MonoBehaviour, IPointerDownHandler  {

	public AudioClip click;
	private AudioSource source;

	void Start()
	{
		this.source = gameObject.AddComponent<AudioSource> ();
		this.source.clip = click;
		this.source.loop = false;
	}
  public void OnPointerDown(PointerEventData eventData)
  {
    source.Play();
  }
}
