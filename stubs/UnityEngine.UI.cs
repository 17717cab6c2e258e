// Stand-in for Unity's UI and TextMeshPro (namespaces UnityEngine.UI, UnityEngine.Events, TMPro),
// which can't be had here: only the members that the game's scripts and the start call. A tap on a
// button's hit area (its Collider2D here) fires its onClick; texts are kept, not drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;

        public void AddListener(Action call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public readonly UnityEvent onClick = new UnityEvent();
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text = string.Empty;
        public int maxVisibleCharacters = 99999;
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
