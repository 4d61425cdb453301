// Stand-in for Unity's Input System: the generated DefaultInputActions with its Player.Fire action,
// raised by the host when it presses and releases Fire.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class DefaultInputActions : IDisposable
    {
        internal static readonly List<PlayerActions> enabled = new List<PlayerActions>();

        public PlayerActions Player { get; } = new PlayerActions();

        /// <summary>
        /// Frees the actions; here that only leaves Player disabled.
        /// </summary>
        public void Dispose()
        {
            Player.Disable();
        }

        public class PlayerActions
        {
            public InputAction Fire { get; } = new InputAction();

            public void Enable()
            {
                if (!enabled.Contains(this))
                {
                    enabled.Add(this);
                }
            }

            public void Disable()
            {
                enabled.Remove(this);
            }
        }
    }

    public class InputAction
    {
        public event Action<CallbackContext> started;
        public event Action<CallbackContext> canceled;

        internal void Raise(bool pressed)
        {
            if (pressed)
            {
                started?.Invoke(new CallbackContext(true));
            }
            else
            {
                canceled?.Invoke(new CallbackContext(false));
            }
        }

        public struct CallbackContext
        {
            internal CallbackContext(bool started)
            {
                this.started = started;
            }

            public bool started { get; }
        }
    }
}
