/*
 * Plays ClickSound through the shared SoundManager instance when the event system reports a
 * pointer click on this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Plugins.ButtonSoundsEditor{
	public class ButtonClickSound : MonoBehaviour, IPointerClickHandler
	{

		public AudioClip ClickSound;

		public void OnPointerClick(PointerEventData eventData)
		{
			PlayClickSound();
		}

		private void PlayClickSound()
		{
			// Needs SoundManager.Instance to exist before the first click.
			SoundManager.Instance.audio.PlayOneShot (ClickSound);
		}

	}
}
