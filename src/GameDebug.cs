/*
 * Switch flips a local flag and passes it to VCPanel.Instance.Show, so each call alternates
 * between showing and hiding.
 */
using MobileConsole;
using UnityEngine;

public class GameDebug : MonoBehaviour
{
    private bool isShow;
    private float lastTap;

    private void Update()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void OnVisibilityChanged(bool isActive)
    {
    }

    public void Switch()
    {
        isShow = !isShow;
        
        VCPanel.Instance.Show(isShow);
    }
}
