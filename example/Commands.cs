// The host's commands, one a line: wait, click, down, up, press, move, release, type, key, network, show, quit.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Hosting;
using UnityEngine.UI;

namespace Example
{
    public static class Commands
    {
        /// <summary>Runs one command and the frame after it; false on quit.</summary>
        public static bool Run(string line)
        {
            // At most three words: the third keeps the rest of the line, spaces included, so "type
            // Name hello world" types "hello world".
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without running a frame.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return true;
            }
            // Null when the command has no argument. Number then throws on null, and press and
            // move also need a third word for y.
            string arg = words.Length > 1 ? words[1] : null;
            switch (words[0])
            {
                case "quit":
                    return false;
                // wait goes straight to Player.Run and returns before the Player.Frame call the
                // input commands get.
                case "wait":
                    Player.Run(Number(arg));
                    return true;
                case "click":
                    Click(arg);
                    break;
                case "down":
                    Pointer(arg, true);
                    break;
                case "up":
                    Pointer(arg, false);
                    break;
                case "press":
                    Player.PointerDown(ToScreen(arg, words[2]));
                    break;
                case "move":
                    Player.PointerMove(ToScreen(arg, words[2]));
                    break;
                case "release":
                    Player.PointerUp();
                    break;
                case "type":
                    Type(arg, words.Length > 2 ? words[2] : "");
                    break;
                case "key":
                    // Key names match in any case. A name that is not a KeyCode throws
                    // ArgumentException.
                    Player.KeyPress((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                    break;
                case "network":
                    // Any argument but "off", a missing one included, makes the network reachable.
                    Player.Reachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                // show and unknown commands only print, so they return without advancing a frame.
                case "show":
                    Show(arg);
                    return true;
                default:
                    Player.Print("Unknown command: " + line);
                    return true;
            }
            // Each input command runs one frame, so its effects show before the next line runs.
            Player.Frame();
            return true;
        }

        /// <summary>The first active object with this name, in hierarchy order.</summary>
        public static GameObject Find(string name)
        {
            // Inactive objects are skipped, and each root is checked before its children. With
            // duplicate names the first match wins.
            foreach (GameObject root in Player.Roots())
            {
                foreach (Transform t in root.GetComponentsInChildren<Transform>())
                {
                    if (t.name == name)
                    {
                        return t.gameObject;
                    }
                }
            }
            Player.Print("No active object " + name);
            return null;
        }

        /// <summary>A Button (if interactable) or another click handler, e.g. a symbol button, on the object.</summary>
        private static void Click(string name)
        {
            GameObject go = Find(name);
            // Only the first click handler on the object is called, and it must be a Behaviour so
            // that its enabled state can be checked.
            var handler = go != null ? go.GetComponent<IPointerClickHandler>() as Behaviour : null;
            // IsInteractable is also false when a parent CanvasGroup blocks interaction.
            if (handler == null || !handler.isActiveAndEnabled || (handler is Button button && !button.IsInteractable()))
            {
                Player.Print("Not clickable: " + name);
                return;
            }
            // The event's position is left at its default.
            Handle(() => ((IPointerClickHandler)handler).OnPointerClick(new PointerEventData(EventSystem.current)));
        }

        /// <summary>As Unity's event dispatch: an exception in a handler is logged and the game goes on.</summary>
        private static void Handle(Action handler)
        {
            // One failing handler is logged, so the rest of the script still runs.
            try
            {
                handler();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static void Pointer(string name, bool down)
        {
            GameObject go = Find(name);
            if (go == null)
            {
                return;
            }
            // The position is the current mouse position, not the object's.
            var data = new PointerEventData(EventSystem.current) { position = Input.mousePosition };
            // Every component that handles the event gets it, in component order.
            foreach (Component c in go.GetComponents<Component>())
            {
                if (down && c is IPointerDownHandler downHandler)
                {
                    Handle(() => downHandler.OnPointerDown(data));
                }
                else if (!down && c is IPointerUpHandler upHandler)
                {
                    Handle(() => upHandler.OnPointerUp(data));
                }
            }
        }

        private static void Type(string name, string text)
        {
            GameObject go = Find(name);
            // If the object has no InputField, nothing is typed and nothing is printed.
            InputField field = go != null ? go.GetComponent<InputField>() : null;
            if (field != null)
            {
                // The text is set first, so onEndEdit handlers that read field.text see the new
                // value.
                field.text = text;
                Handle(() => field.onEndEdit.Invoke(text));
            }
        }

        private static Vector3 ToScreen(string x, string y)
        {
            // The numbers are world coordinates, at z = 0.
            var world = new Vector3(Number(x), Number(y), 0f);
            // Without a main camera, the numbers are used as screen pixels unchanged.
            return Camera.main != null ? Camera.main.WorldToScreenPoint(world) : world;
        }

        private static float Number(string text)
        {
            // Always parsed with "." as the decimal separator, whatever the locale. Bad text
            // throws FormatException.
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        private static void Show(string name)
        {
            var text = new StringBuilder();
            if (name != null)
            {
                GameObject go = Find(name);
                if (go != null)
                {
                    Describe(go.transform, 0, text);
                }
            }
            else
            {
                foreach (GameObject root in Player.Roots())
                {
                    Describe(root.transform, 0, text);
                }
            }
            // TrimEnd drops the last line break. If the name is not found, the output is empty.
            Player.Print(text.ToString().TrimEnd());
        }

        private static void Describe(Transform t, int depth, StringBuilder text)
        {
            // An inactive object hides its whole subtree, children included.
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            text.Append(' ', depth * 2).Append(t.name);
            // UI objects show their anchoredPosition, which is relative to their anchors. Other
            // objects show their world position.
            Vector3 p = t is RectTransform rect ? (Vector3)rect.anchoredPosition : t.position;
            text.Append(string.Format(CultureInfo.InvariantCulture, " @({0:0.##}, {1:0.##})", p.x, p.y));
            // Printed only when the scale differs from one, and only x and y are printed: 1.5x2,
            // for example.
            if (t.localScale != Vector3.one)
            {
                text.Append(" scale=" + Format(t.localScale.x) + "x" + Format(t.localScale.y));
            }
            foreach (Component c in t.GetComponents<Component>())
            {
                text.Append(Describe(c));
            }
            text.AppendLine();
            for (int i = 0; i < t.childCount; i++)
            {
                Describe(t.GetChild(i), depth + 1, text);
            }
        }

        private static string Describe(Component c)
        {
            switch (c)
            {
                case Text label:
                    return " text=\"" + label.text + "\"";
                case RawImage raw:
                    // The texture size is in pixels. sizeDelta is the rect's size only when its
                    // anchors coincide.
                    return raw.texture != null ? " texture=" + raw.texture.width + "x" + raw.texture.height + " size=" + Size(raw.rectTransform) : " texture=none";
                case Image image:
                    // Fill is printed only below 1, so a full image stays terse.
                    return " sprite=" + (image.sprite != null ? image.sprite.name : "none") + Alpha(image.color.a) + (image.fillAmount < 1f ? " fill=" + Format(image.fillAmount) : "");
                case SpriteRenderer sprite:
                    return " sprite=" + (sprite.sprite != null ? sprite.sprite.name : "none") + Alpha(sprite.color.a);
                case CanvasGroup group:
                    return Alpha(group.alpha);
                case Canvas canvas:
                    return " order=" + canvas.sortingOrder;
                case SkeletonAnimation spine:
                    return Spine(spine);
                case Animation animation:
                    return Clip(animation);
                case BaseVertexEffect effect when effect.GetComponent<Graphic>() != null:
                    // The quad's corners as drawn: bottom-left, top-left, top-right, bottom-right.
                    return " corners=" + string.Join(",", effect.GetComponent<Graphic>().BuildVertices().ConvertAll(v => v.color.r.ToString("X2") + v.color.g.ToString("X2") + v.color.b.ToString("X2")));
                default:
                    return "";
            }
        }

        /// <summary>Track 0's animation, time / end and time scale, and the slots drawn with another material than the atlas's.</summary>
        private static string Spine(SkeletonAnimation spine)
        {
            global::Spine.TrackEntry entry = spine.state.GetCurrent(0);
            string text = entry == null ? " anim=none" : " anim=" + entry.Animation.Name + " " + Format(entry.time) + "/" + Format(entry.endTime) + " x" + Format(spine.timeScale);
            // Each slot's material is compared by reference with the data asset's material.
            var overridden = spine.skeleton.Slots.FindAll(s => spine.GetMaterial(s) != spine.skeletonDataAsset.material).ConvertAll(s => s.Data.Name);
            return text + (overridden.Count > 0 ? " overridden=" + string.Join(",", overridden) : "");
        }

        /// <summary>The clip a legacy Animation is playing, if any.</summary>
        private static string Clip(Animation animation)
        {
            // Returns the first playing state in the Animation's own order, or nothing when none
            // plays.
            foreach (AnimationState state in animation)
            {
                if (animation.IsPlaying(state.name))
                {
                    return " clip=" + state.name;
                }
            }
            return "";
        }

        private static string Size(RectTransform rect)
        {
            return Format(rect.sizeDelta.x) + "x" + Format(rect.sizeDelta.y);
        }

        private static string Alpha(float alpha)
        {
            // Fully opaque colours print nothing.
            return alpha < 1f ? " alpha=" + Format(alpha) : "";
        }

        private static string Format(float value)
        {
            // At most two decimals, with trailing zeros dropped: 2 prints "2" and 1.5 prints
            // "1.5".
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }
}
