/*
 * Fades a full-screen UI image between clear and black, either at once or over half a second with
 * DOTween. When hidden it switches off the image and its game object, and when shown it switches
 * them on.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BlackScreen : MonoBehaviour ,IScreenElement
{
    private Image image;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    public void Hide(bool immediately)
    {
        // Ends a running show fade now, so its kill callback cannot turn the screen black after the hide.
        image.DOKill();
        if (immediately)
        {
            image.enabled = false;
            image.color = Color.clear;
            gameObject.SetActive(false);
        }
        else
        {
            image.DOColor(Color.clear, 0.5f).OnComplete(() =>
            {
                image.enabled = false;
                image.color = Color.clear;
                gameObject.SetActive(false);
            });
        }
    }

    public void Show(bool immediately)
    {
        if (immediately)
        {
            image.DOKill();
            gameObject.SetActive(true);
            image.enabled = true;
            image.color = Color.black;
        }
        else
        {
            // The fade runs on the image as it stands, and the black, enabled and active state is
            // set in the kill callback. DOTween also fires that callback when the tween ends on
            // its own.
            image.DOColor(Color.black, 0.5f).OnKill(() =>
            {
                gameObject.SetActive(true);
                image.enabled = true;
                image.color = Color.black;
            });
        }
    }
}
