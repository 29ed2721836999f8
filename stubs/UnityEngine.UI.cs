// Stand-in for Unity's UI package: a text and a button, with no drawing.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;
    }
}
