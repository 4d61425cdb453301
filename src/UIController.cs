using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Tracks whether the Fire action is held, so other scripts can poll clickIsPressed instead of
/// subscribing to input themselves.
/// </summary>
public class UIController : MonoBehaviour
{
    private DefaultInputActions _input;
    public bool clickIsPressed { get; private set; }

    private void OnEnable()
    {
        // A fresh input asset is built on every enable; OnDisable must unsubscribe from this same
        // instance and dispose of it.
        _input = new DefaultInputActions();
        _input.Player.Enable();

        _input.Player.Fire.started += SetClick;
        _input.Player.Fire.canceled += SetClick;
    }

    private void OnDisable()
    {
        _input.Player.Fire.started -= SetClick;
        _input.Player.Fire.canceled -= SetClick;

        _input.Player.Disable();
        _input.Dispose();
    }

    private void SetClick(InputAction.CallbackContext ctx)
    {
        // Both started and canceled route here, so pressing yields true and releasing yields
        // false.
        clickIsPressed = ctx.started;
    }
}
