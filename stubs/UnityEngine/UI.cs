// Stand-in for the Unity engine (not Unity's code): the UI components, holding data; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
    }

    // Its click list holds persistent calls, as the editor wires them, so a copy calls the copied targets.
    public class Button : Behaviour
    {
        (MonoBehaviour target, string method, object arg)[] calls = new (MonoBehaviour, string, object)[0];

        public bool interactable { get; set; } = true;

        // host: wires a click to a script method, with its argument if it takes one.
        public void AddListener(MonoBehaviour target, string method, object arg = null)
        {
            calls = calls.Append((target, method, arg)).ToArray();
        }

        // host: a press, which does nothing while the button is not interactable or not active.
        public void Press()
        {
            if (!interactable || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (var call in calls.Where(c => c.target))
            {
                Engine.Invoke(call.target, Engine.Method(call.target.GetType(), call.method), call.arg == null ? new object[0] : new[] { call.arg });
            }
        }

        internal override void Copied(Dictionary<Object, Object> map)
        {
            calls = calls.Select(c => ((MonoBehaviour)Remap(c.target, map), c.method, c.arg)).ToArray();
        }
    }
}
