using UnityEngine;
using UnityEngine.EventSystems;

//controls a generic click, which just plays a UI audio clip
public class GenericButtonController : MonoBehaviour, IPointerDownHandler {

    /// <summary>
    /// Fires on press rather than release, so the click sounds right away.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) {
	AudioController.GetInstance().PlayUiClip(AudioController.CLIP.BUTTON_CLICK);
    }
}
