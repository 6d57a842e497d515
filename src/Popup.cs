using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup over the screens: made from its prefab on the screens' canvas, it calls back and goes
/// when its close button is pressed.
/// </summary>
public class Popup : MonoBehaviour
{
    [SerializeField] private Button closeButton;

    private Action onClose;

    public Popup Instantiate()
    {
        return Instantiate(this, UIScreens.Instance.canvas.transform);
    }

    public void Initialize(Action onClose)
    {
        this.onClose = onClose;
        closeButton.onClick.AddListener(Close);
    }

    private void Close()
    {
        onClose?.Invoke();
        Destroy(gameObject);
    }
}
